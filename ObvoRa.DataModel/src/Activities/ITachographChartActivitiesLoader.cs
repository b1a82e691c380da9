/*
 * Declares loading a driver's tachograph chart activities for a start-to-end period as a
 * DriverActivity list.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface ITachographChartActivitiesLoader
   {
      List<DriverActivity> LoadTachographChartActivitiesIntersectingPeriod(Driver driver, DateTime startTime, DateTime endTime);
   }
}
