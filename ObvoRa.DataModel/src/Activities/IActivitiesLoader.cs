/*
 * Declares loading DriverActivity lists for several drivers or one driver over a date range, for
 * all of one driver's records, or for manual entries in a range; three of the methods take a
 * vehicle-activities flag that defaults to true.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IActivitiesLoader
   {
      List<DriverActivity> LoadActivities(List<Driver> drivers, DateTime startDate, DateTime endDate, bool includeVehicleActivities = true);

      List<DriverActivity> LoadActivities(Driver driver, DateTime startDate, DateTime endDate, bool includeVehicleActivities = true);

      List<DriverActivity> LoadAllDriverActivities(Driver driver, bool includeVehicleActivities = true);

      List<DriverActivity> LoadManualEntires(Driver driver, DateTime startDate, DateTime endDate);
   }
}
