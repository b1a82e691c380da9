/*
 * A TimeSpan timesheet event for free time given for overtime, with a localized name.
 */
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class FreeTimeForOvertimeTimesheetEvent : TimesheetEventBase<TimeSpan>
    {
        public override string EventName => Resources.FreeTimeForOvertimeTimesheetEvent;
    }
}
