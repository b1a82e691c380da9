using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Activities
{
   /// <summary>
   /// Contract for loading a driver's GPS points over a time range.
   /// </summary>
   public interface IDriverGpsCoordinateActivitiesLoader
   {
      List<GpsCoordinateActivity> Load(Driver driver, DateTime startTime, DateTime endTime);
   }
}
