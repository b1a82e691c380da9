/*
 * One day of driver activities, keyed by that day's local-time date; both values are settable.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.Activities
{
    public interface IObjectDayActivity
    {
        DateTime ActivityDayLocalTimeDate { get; set; }
        List<DriverActivity> ActivitiesInDay { get; set; }
    }
}
