/*
 * Declares loading one driver's card activities for a start-to-end time period as a list of
 * DriverActivity.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IActivitiesFromCardLoader
   {
      List<DriverActivity> LoadCardActivitiesIntersectingPeriod(Driver driver, DateTime startTime, DateTime endTime);
   }
}
