/*
 * Turns a driver's stored GNSS place records within a time window into GPS coordinate activities.
 * It reads through the current thread's connection inside a SetNoTracking scope. Each record
 * becomes one activity, in the order the storage returns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
    public class DriverGpsCoordinateActivitiesLoader : IDriverGpsCoordinateActivitiesLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public DriverGpsCoordinateActivitiesLoader(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<GpsCoordinateActivity> Load(Driver driver, DateTime startTime, DateTime endTime)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            using (connection.SetNoTracking())
            {
                var driverGnssPlaceRecordsStorage = new DriverGnssPlaceRecordsStorage(connection);
                var driverGnssPlaceRecordsForDriver = driverGnssPlaceRecordsStorage.Load(driver, startTime, endTime);

                // Start and end both take the record's timestamp, so every activity is a single
                // point in time with zero length rather than a span.
                return driverGnssPlaceRecordsForDriver.Select(pr => new GpsCoordinateActivity
                {
                    Latitude = pr.GnssPlace.Latitude,
                    Longitude = pr.GnssPlace.Longitude,
                    StartTime = pr.GnssPlace.TimeStamp,
                    EndTime = pr.GnssPlace.TimeStamp
                }).ToList();
            }
        }
    }
}
