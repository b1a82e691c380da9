/*
 * Declares loading one driver's DriverCardActivity records between a start and an end date.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public interface IDriverCardActivitiesLoader
   {
      List<DriverCardActivity> Load(Driver driver, DateTime startDate, DateTime endDate);
   }
}
