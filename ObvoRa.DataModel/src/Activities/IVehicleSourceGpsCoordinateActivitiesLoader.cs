/*
 * Declares loading GpsCoordinateActivity records for one vehicle between a start and an end time,
 * in the same shape as the driver-based GPS loader.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IVehicleSourceGpsCoordinateActivitiesLoader
   {
      List<GpsCoordinateActivity> Load(Vehicle vehicle, DateTime startTime, DateTime endTime);
   }
}
