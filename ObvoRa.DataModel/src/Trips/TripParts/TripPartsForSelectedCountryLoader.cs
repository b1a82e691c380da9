/*
 * Loads every stored part of a trip within one unit of work and filters them by country. When the
 * trip has a destination country and the requested country is a different one, it returns all
 * parts outside the homeland. Otherwise it returns only the parts whose country code matches the
 * requested one. Parts with no country are dropped in both cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Trips.TripParts
{
    public class TripPartsForSelectedCountryLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly Country _homeland;

        public TripPartsForSelectedCountryLoader(IUnitOfWorkFactory unitOfWorkFactory, Country homeland)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _homeland = homeland;
        }

        public List<TripPart> LoadAllTripPartsInCountryTerritory(Trip trip, Country country)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var tripPartStorage = new TripPartStorage(unitOfWork);

                List<TripPart> tripParts = tripPartStorage.LoadAll(trip.Id).ToList();

                // A trip with no destination country always takes the matching-code filter below.
                if (trip.DestinationCountry != null && !country.Code.Equals(trip.DestinationCountry.Code))
                {
                    return tripParts.Where(x => x.Country != null && !x.Country.Equals(_homeland)).ToList();
                }

                return tripParts.Where(x => x.Country != null && country.Code.Equals(x.Country.Code)).ToList();
            }
        }
    }
}
