/*
 * Declares loading a driver's user-modified activities for a start-to-end period as a
 * DriverActivity list.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IUserModifiedActivitiesLoader
   {
      List<DriverActivity> LoadUserModifiedActivitiesIntersectingPeriod(Driver driver, DateTime startTime, DateTime endTime);
   }
}
