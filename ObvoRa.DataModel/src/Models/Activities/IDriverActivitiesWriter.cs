/*
 * Internal contract that saves changed driver activities and returns the driver event periods for
 * the days passed as daysToRemove.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Events;

namespace ObvoRa.DataModel.Models.Activities
{
    internal interface IDriverActivitiesWriter
    {
        void SaveActivitiesChanges(IList<DriverActivity> activities);
        List<DriverEventsPeriod> GetActivityPeriodsForDates(List<DateTime> daysToRemove);
    }
}
