/*
 * Declares loading VehicleSourcePlace records for one vehicle in a time range, given the
 * vehicle-source activities the caller already holds.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IVehicleSourcePlacesLoader
   {
      List<VehicleSourcePlace> LoadVehiclePlaces(Vehicle vehicle, DateTime startTime, DateTime endTime, List<VehicleSourceDriverActivity> activities);
   }
}
