/*
 * Declares one operation that takes a driver and returns a list of DriverActivity.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IMergedActivitiesSaver
   {
      List<DriverActivity> SaveMergedActivities(Driver driver);
   }
}
