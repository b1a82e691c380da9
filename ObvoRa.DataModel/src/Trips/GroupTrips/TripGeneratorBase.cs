/*
 * Base for trip generators that turn a driver's activities into trip items: subclasses implement
 * Run and call the protected helpers. The constructor builds the country list and the group-trip
 * destination countries once per instance. LoadCountryChanges passes that country list to a new
 * CountryChangesForTripGenerator. AddTripItem builds each item through TripItemCreator and then
 * tries to attach the vehicle named by the driver's activities.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Trips.TripItems;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Trips.GroupTrips
{
    public abstract class TripGeneratorBase : ITripGenerator
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly DestinationCountriesDictionary _destinationCountriesDictionary;
        /// <summary>
        /// Filled in the constructor and shared with every CountryChangesForTripGenerator this base
        /// creates.
        /// </summary>
        protected readonly List<Containers.Dictionaries.Country> Countries;

        public abstract List<TripItem> Run(DateTime month, Driver driver, bool isLastInPeriod);

        protected TripGeneratorBase(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator,
            IDriverPlacesLoader driverPlacesLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _driverPlacesLoader = driverPlacesLoader;
            _destinationCountriesDictionary = new GroupTripsDestinationCountriesDictionary(unitOfWorkFactory);
            Countries = new CountriesDictionary(_unitOfWorkFactory).Values.ToList();
        }

        /// <summary>
        /// Builds a new CountryChangesForTripGenerator on each call from this instance's
        /// dependencies and Countries, and returns what its LoadCountryChanges gives.
        /// </summary>
        protected List<DriverPlace> LoadCountryChanges(Driver driver, DateTime startDateInUtc, DateTime endDateInUtc, List<DriverActivity> activities)
        {
            var countryChanges =
                new CountryChangesForTripGenerator(_unitOfWorkFactory, _modelCreator, _driverPlacesLoader, Countries);
            return countryChanges.LoadCountryChanges(driver, startDateInUtc, endDateInUtc, activities);
        }

        protected TripItem AddTripItem(DateTime eventDate, TripEventEnum type, string city, List<DriverActivity> activities, Containers.Dictionaries.Country country = null, 
            bool isTransit = false,
            bool isTemporaryTrip = false,
            bool requireCountry = true)
        {
            var tripItemCreator = new TripItemCreator(_destinationCountriesDictionary);
            // With no country given the item defaults to the homeland, so AddTripItem(date, type,
            // city, activities) gets Homeland; only when requireCountry is false as well is that
            // cleared below. Each item gets a new Guid as its UniqueId.
            var item = tripItemCreator.CreateByPattern(new TripItem
            {
                EventDate = eventDate,
                CityName = city,
                DestinationCountry = country ?? _destinationCountriesDictionary.Homeland,
                IsTransit = isTransit,
                TripEvent = type,
                UniqueId = Guid.NewGuid(),
                IsTemporaryTripItem = isTemporaryTrip
            });

            // An item that does not require a country keeps none when none is given.
            if (!requireCountry && country == null)
            {
                item.DestinationCountry = null;
            }

            TrySetVehicle(item, activities);
            return item;
        }

        /// <summary>
        /// Copies the activities and takes the first entry the extension returns for the item's
        /// event date. The vehicle is set only when that entry has a positive
        /// VehicleIdentificationId and storage finds a match; otherwise the item is left unchanged.
        /// Reading EventDate.Value throws if the created item has no date.
        /// </summary>
        private void TrySetVehicle(TripItem item, List<DriverActivity> activities)
        {
            // ReSharper disable once PossibleInvalidOperationException
            var sortedActivity = activities.ToList().SortedListGetEventsGreatOrEqualStartTimeBased(item.EventDate.Value);
            if (sortedActivity == null || !sortedActivity.Any() || sortedActivity.First().VehicleIdentificationId <= 0)
            {
                return;
            }
        
            // The unit of work is disposed as soon as the single lookup ends.
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehicleStorage = new VehicleStorage(unitOfWork);
                var vehicle = vehicleStorage.GetVehicleByVehicleIdentificationId(sortedActivity.First().VehicleIdentificationId);
                if (vehicle != null)
                {
                    item.Vehicle = vehicle;
                    // VehicleType is derived from the stored vehicle's own type, so the two fields
                    // are set together.
                    item.VehicleType = vehicle.Type.ConvertToTripVehicleType();
                }
            }
            
        }

    }
}
