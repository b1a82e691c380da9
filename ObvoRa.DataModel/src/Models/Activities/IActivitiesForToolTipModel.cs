/*
 * Returns the driver activities between a start time and an end time, for tooltip display.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.Activities
{
    public interface IActivitiesForToolTipModel
    {
        List<DriverActivity> GetActivities(DateTime startTime, DateTime endTime);
    }
}
