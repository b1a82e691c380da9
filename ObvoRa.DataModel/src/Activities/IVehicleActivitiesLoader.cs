/*
 * Declares loading VehicleSourceDriverActivity lists, keyed either by driver or by vehicle. By
 * driver, it loads for one driver or a list of drivers over a time range. By vehicle, it loads for
 * one vehicle or a list of vehicles over a range, for one vehicle in full, or as a raw load for
 * one vehicle. Every vehicle-based method takes an include-driver-activities flag that defaults to
 * true.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IVehicleActivitiesLoader
   {
      List<VehicleSourceDriverActivity> LoadVehicleActivities(Driver driver, DateTime startTime, DateTime endTime);

      List<VehicleSourceDriverActivity> LoadVehicleActivities(List<Driver> drivers, DateTime startTime, DateTime endTime);

      List<VehicleSourceDriverActivity> LoadAllVehicleActivities(Vehicle vehicle, bool includeDriverActivities = true);

      List<VehicleSourceDriverActivity> LoadRawVehicleActivities(Vehicle vehicle, DateTime startTime, DateTime endTime, bool includeDriverActivities = true);

      List<VehicleSourceDriverActivity> LoadVehicleActivities(Vehicle vehicle, DateTime startTime, DateTime endTime, bool includeDriverActivities = true);

      List<VehicleSourceDriverActivity> LoadVehicleActivities(List<Vehicle> vehicles, DateTime startTime, DateTime endTime, bool includeDriverActivities = true);
   }
}
