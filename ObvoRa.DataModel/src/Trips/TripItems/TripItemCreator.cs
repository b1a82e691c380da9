/*
 * Builds new TripItem objects, either as a copy of an existing item's route and document fields or
 * as a fresh item whose destination is the homeland country taken from the injected countries
 * dictionary.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Trips.TripItems
{
    public class TripItemCreator
    {
        private readonly ICountriesDictionary _countriesDictionary;

        public TripItemCreator(ICountriesDictionary countriesDictionary)
        {
            _countriesDictionary = countriesDictionary;
        }

        /// <summary>
        /// Copies the location, date, vehicle, event and document fields of the pattern, but sets
        /// IsWrong to false and Amount to zero, so the copy does not carry over the pattern's
        /// validation flag or amount; fields not listed keep their defaults.
        /// </summary>
        public TripItem CreateByPattern(TripItem pattern)
        {
            return new TripItem
            {
                CityName = pattern.CityName,
                DestinationCountry = pattern.DestinationCountry,
                EventDate = pattern.EventDate,
                Vehicle = pattern.Vehicle,
                TripEvent = pattern.TripEvent,
                IsTransit = pattern.IsTransit,
                TmsType = pattern.TmsType,
                TmsSecondDate = pattern.TmsSecondDate,
                DocNumber = pattern.DocNumber,
                TmsCountry = pattern.TmsCountry,
                TmsSecondCountry = pattern.TmsSecondCountry,
                IsVisitedConutry = pattern.IsVisitedConutry,
                IsTemporaryTripItem = pattern.IsTemporaryTripItem,
                IsWrong = false,
                Amount = 0.00M
            };
        }

        public TripItem CreateNew(List<TripItem> existingItems)
        {
            var tripItem = new TripItem
            {
                DestinationCountry = _countriesDictionary.Homeland,
                VehicleType = TripVehicleType.NotSet,
                TripEvent = TripEventEnum.Crossing
            };
            // A new item defaults to a border crossing with no vehicle type set. Only when the
            // trip has no items yet, null or empty, does it become Begin, since the verifier
            // requires the first item to be Begin.
            if (existingItems == null || existingItems.Count == 0)
            {
                tripItem.TripEvent = TripEventEnum.Begin;
            }
            return tripItem;
        }

    }    
}
