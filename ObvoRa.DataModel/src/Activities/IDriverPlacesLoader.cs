/*
 * Declares loading DriverPlace lists for a driver, either over a time range or in full. Each call
 * also takes activities the caller has already loaded and a vehicle-activities flag that defaults
 * to true.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IDriverPlacesLoader
   {
      List<DriverPlace> LoadDriverPlaces(Driver driver, DateTime startTime, DateTime endTime, List<DriverActivity> activitiesForPeriod, bool includeVehicleActivities = true);

      List<DriverPlace> LoadAllDriverPlaces(Driver driver, List<DriverActivity> loadedActivities, bool includeVehicleActivities = true);
   }
}
