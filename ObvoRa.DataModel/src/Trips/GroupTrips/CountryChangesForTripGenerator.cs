/*
 * Builds a driver's list of country-entry places for a period, from tachograph places, stored GPS
 * records, or both, as set by GeneratedTripCountrySourceConfiguration. The start is first moved
 * back by a month or by 24 hours, depending on ExtendCountryChangesSearchConfiguration. Tachograph
 * places pass through FilterCountryChanges. GPS records become Begin places with a nation code,
 * skipping any whose time already appears as a place start. FromTacho returns tachograph places
 * only, MixMode returns both, and any other setting returns GPS places only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Trips.GroupTrips
{
    public class CountryChangesForTripGenerator
    {
        /// <summary>
        /// Patterns matched against GPS country strings; the first matching country supplies the
        /// nation code.
        /// </summary>
        private readonly List<Country> _countries;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IDriverPlacesLoader _driverPlacesLoader;

        public CountryChangesForTripGenerator(
            IUnitOfWorkFactory unitOfWorkFactory,
            IModelCreator modelCreator,
            IDriverPlacesLoader driverPlacesLoader,
            List<Country> countries)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _driverPlacesLoader = driverPlacesLoader;
            _countries = countries;
        }

        public List<DriverPlace> LoadCountryChanges(
            Containers.Driver.Driver driver,
            DateTime startDateInUtc,
            DateTime endDateInUtc,
            List<Containers.DriverActivity.DriverActivity> activities)
        {
            // The wider start takes in places recorded before the requested period, one month or
            // one day earlier.
            startDateInUtc = _modelCreator.Create<ExtendCountryChangesSearchConfiguration>().Value
                ? startDateInUtc.AddMonths(-1)
                : startDateInUtc.AddHours(-24);

            var configuration = _modelCreator.Create<GeneratedTripCountrySourceConfiguration>();

            if (configuration.Value == GeneratedTripCountrySourceType.FromTacho)
            {
                return FilterCountryChanges(
                    _driverPlacesLoader.LoadDriverPlaces(
                        driver,
                        startDateInUtc,
                        endDateInUtc,
                        activities,
                        true));
            }

            var driverPlaces = new List<DriverPlace>();

            if (configuration.Value == GeneratedTripCountrySourceType.MixMode)
            {
                driverPlaces.AddRange(
                    FilterCountryChanges(
                        _driverPlacesLoader.LoadDriverPlaces(
                            driver,
                            startDateInUtc,
                            endDateInUtc,
                            activities,
                            true)));
            }

            // GPS records are read with local times. DriverId must hold a value, or reading .Value
            // throws.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var gpsDataStorage = new GpsDataStorage(unitOfWork);

                foreach (var gpsEntry in gpsDataStorage.Load(
                    driver.DriverId.Value,
                    startDateInUtc.ConvertToLocalTime(),
                    endDateInUtc.ConvertToLocalTime()).ToList())
                {
                    if (gpsEntry.ArriveDate == null)
                    {
                        continue;
                    }

                    // Compares each listed place's start in local time with the GPS arrival.
                    // Because the list grows inside the loop, this drops GPS entries that repeat a
                    // tachograph place or an earlier GPS entry.
                    if (driverPlaces.Any(x => x.StartTime.ConvertToLocalTime() == gpsEntry.ArriveDate.Value))
                    {
                        continue;
                    }

                    // -1 marks a country string that no pattern matches, and such records are
                    // skipped.
                    int nationCode = _countries.FirstOrDefault(x => x.IsMatchedWithPattern(gpsEntry.Country))?.NationId ?? -1;
                    if (nationCode < 0)
                    {
                        continue;
                    }

                    // Added places are Begin entries with UTC start times, appended in the order
                    // storage returns them without sorting.
                    driverPlaces.Add(new DriverPlace
                    {
                        StartTime = gpsEntry.ArriveDate.Value.ProcessInvalidLocalDate().ConvertToUniversalTime(),
                        EntryType = DriverPlace.PlaceEntryType.Begin,
                        NationCode = nationCode
                    });
                }
            }

            return driverPlaces;
        }

        /// <summary>
        /// Removes End places whose StartTime equals the StartTime of some Begin place and keeps
        /// every other place in its original order. An End and a Begin both at 08:00 leave only the
        /// Begin.
        /// </summary>
        private List<DriverPlace> FilterCountryChanges(List<DriverPlace> driverPlaces)
        {
            var dates = new HashSet<DateTime>(
                driverPlaces
                    .Where(x => x.EntryType == DriverPlace.PlaceEntryType.Begin)
                    .Select(x => x.StartTime)
                    .Distinct());
            var filteredDriverPlaces = new List<DriverPlace>();
            foreach (var driverPlace in driverPlaces)
            {
                if (driverPlace.EntryType == DriverPlace.PlaceEntryType.End &&
                    dates.Contains(driverPlace.StartTime))
                {
                    continue;
                }
                filteredDriverPlaces.Add(driverPlace);
            }

            return filteredDriverPlaces;
        }
    }
}
