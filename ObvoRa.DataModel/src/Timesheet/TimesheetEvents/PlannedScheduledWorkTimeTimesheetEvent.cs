/*
 * A TimeSpan event for planned scheduled work time, with a public twelve-hour constant,
 * MaxScheduledDayTime.
 */
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class PlannedScheduledWorkTimeTimesheetEvent : TimesheetEventBase<TimeSpan>
    {
        public static readonly TimeSpan MaxScheduledDayTime = new TimeSpan(12, 0, 0);

        public override string EventName => Resources.PlannedScheduledWorkTimeTimesheetEvent;
    }
}
