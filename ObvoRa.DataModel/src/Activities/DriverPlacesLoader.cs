/*
 * Builds a driver's list of places, either all of them or those in a time window. It combines
 * stored places, user-modified places and, optionally, places from vehicle data. Both methods use
 * the same order: load stored places, add vehicle places, shift Begin places under manual rest
 * entries, union with user places, sort by start time, then run the shift again against the
 * caller's activities. All reads share one connection from the current thread, which is disposed
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Activities
{
    public class DriverPlacesLoader : IDriverPlacesLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IActivitiesLoader _activitiesLoader;

        public DriverPlacesLoader(IUnitOfWorkFactory unitOfWorkFactory, IActivitiesLoader activitiesLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _activitiesLoader = activitiesLoader;
        }

        public List<DriverPlace> LoadAllDriverPlaces(Driver driver, List<DriverActivity> loadedActivities,
            bool includeVehicleActivities = true)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var driverPlaceModelStorage = new DriverPlacesStorage(connection);
                var places = driverPlaceModelStorage.LoadAll(driver.DriverId.Value).ToList();

                var userModifiedDriverPlaceStorage = new UserModifiedDriverPlaceStorage(connection, driver);
                var userPlaces = userModifiedDriverPlaceStorage.LoadUserModifiedEvents(new List<Driver> { driver },
                    DateTime.MinValue, DateTime.MaxValue).ToList();

                if (includeVehicleActivities)
                {
                    var vehicleSourcePlaceStorage = new DriverPlacesStorage(connection);
                    var vehiclePlaces = vehicleSourcePlaceStorage.LoadAllVehiclePlaces(driver).ToList();

                    places = DriverActivityNoDataReplacer.AddMissingDriverPlaces(places, vehiclePlaces);
                }

                // The first fix uses manual entries loaded for the same range and only reaches
                // stored and vehicle places, since user places are joined in afterwards.
                var fix = new DriverPlaceFix();
                fix.FixManualEntryDriverPlace(_activitiesLoader.LoadManualEntires(driver, DateTime.MinValue, DateTime.MaxValue), places);

                // userPlaces comes first in Union, so when the comparer treats a user place and a
                // stored place as equal, the user place is kept and the other is dropped.
                // Duplicates within either list are removed as well.
                places = userPlaces.Union(places, new DriverPlaceMergeComparer<DriverPlace>()).ToList();

                var sortedPlaces = places.OrderBy(x => x.StartTime).ToList();

                // The second fix also covers user places, matched this time against the activities
                // the caller passed in.
                var fixActivities = new DriverPlaceFix();
                fixActivities.FixManualEntryDriverPlace(loadedActivities, sortedPlaces);

                return sortedPlaces;
            }
        }

        public List<DriverPlace> LoadDriverPlaces(Driver driver, DateTime startTime, DateTime endTime,
            List<DriverActivity> activitiesForPeriod, bool includeVehicleActivities = true)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                // If the first given activity is a manual entry that starts before the window,
                // stored places are read from one minute before that activity. This lets a Begin
                // place at the rest's start, or a minute earlier, still be found. Example: a
                // window from 08:00 and a manual activity from 06:30 means places are read from
                // 06:29. User and vehicle places still start at startTime. The MinValue check
                // avoids the exception that AddMinutes would throw.
                var placeStartTime = startTime;
                if (activitiesForPeriod != null && activitiesForPeriod.Any() &&
                    activitiesForPeriod[0].StartTime < startTime && activitiesForPeriod[0].ManualEntry &&
                    activitiesForPeriod[0].StartTime > DateTime.MinValue)
                {
                    placeStartTime = activitiesForPeriod[0].StartTime.AddMinutes(-1);
                }

                var driverPlaceModelStorage = new DriverPlacesStorage(connection);
                var places = driverPlaceModelStorage.LoadAll(new List<Driver> { driver }, placeStartTime, endTime).ToList();

                var userModifiedDriverPlaceStorage = new UserModifiedDriverPlaceStorage(connection, driver);
                var userPlaces = userModifiedDriverPlaceStorage.LoadUserModifiedEvents(new List<Driver> { driver },
                    startTime, endTime).ToList();

                if (includeVehicleActivities)
                {
                    var vehicleSourcePlaceStorage = new DriverPlacesStorage(connection);
                    var vehiclePlaces = vehicleSourcePlaceStorage.LoadAllVehiclePlaces(new List<Driver> { driver }, startTime, endTime).ToList();

                    places = DriverActivityNoDataReplacer.AddMissingDriverPlaces(places, vehiclePlaces);
                }

                var fix = new DriverPlaceFix();
                fix.FixManualEntryDriverPlace(_activitiesLoader.LoadManualEntires(driver, startTime, endTime), places);

                places = userPlaces.Union(places, new DriverPlaceMergeComparer<DriverPlace>()).ToList();

                var sortedPlaces = places.OrderBy(x => x.StartTime).ToList();

                var fixActivities = new DriverPlaceFix();
                fixActivities.FixManualEntryDriverPlace(activitiesForPeriod, sortedPlaces);

                return sortedPlaces;
            }
        }
    }
}
