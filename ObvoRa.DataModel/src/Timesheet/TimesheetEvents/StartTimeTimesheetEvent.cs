/*
 * A DateTime timesheet event holding each day's start time, with a localized name.
 */
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class StartTimeTimesheetEvent : TimesheetEventBase<DateTime>
    {
        public override string EventName => Resources.StartTimeTimesheetEvent;
    }
}
