/*
 * Declares loading one driver's GpsCoordinateActivity records between a start and an end time.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IDriverGpsCoordinateActivitiesLoader
   {
      List<GpsCoordinateActivity> Load(Driver driver, DateTime startTime, DateTime endTime);
   }
}
