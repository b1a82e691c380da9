/*
 * Turns a vehicle's stored GNSS place records for a time range into GpsCoordinateActivity points.
 * Each call opens its own unit of work from the factory with tracking switched off. It then reads
 * through a VehicleSourceGnssPlaceRecordsStorage bound to that unit of work and vehicle, and maps
 * the records. No state is kept between calls except the factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public class VehicleSourceGpsCoordinateActivitiesLoader : IVehicleSourceGpsCoordinateActivitiesLoader
   {
      private readonly IUnitOfWorkFactory _unitOfWorkFactory;

      public VehicleSourceGpsCoordinateActivitiesLoader(IUnitOfWorkFactory unitOfWorkFactory)
      {
         _unitOfWorkFactory = unitOfWorkFactory;
      }

      /// <summary>
      /// Load activity coordinate
      /// </summary>
      /// <param name="vehicle">Vehicle</param>
      /// <param name="startTime">start time</param>
      /// <param name="endTime">end time</param>
      /// <returns></returns>
      public List<GpsCoordinateActivity> Load(Vehicle vehicle, DateTime startTime, DateTime endTime)
      {
         using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
         using (unitOfWork.SetNoTracking())
         {
            VehicleSourceGnssPlaceRecordsStorage vehicleSourcesPlacesStorage = new VehicleSourceGnssPlaceRecordsStorage(
                unitOfWork, vehicle);

            // Each point gets StartTime and EndTime both equal to the record's timestamp, so it
            // has zero length. ToList runs inside both using blocks, so the records are read
            // before the no-tracking scope and the unit of work are disposed.
            return vehicleSourcesPlacesStorage.Load(startTime, endTime)
                .Select(pr => new GpsCoordinateActivity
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
