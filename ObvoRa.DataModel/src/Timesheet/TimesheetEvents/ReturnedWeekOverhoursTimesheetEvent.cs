/*
 * Day-by-day TimeSpan timesheet event that only supplies its localized display name.
 */
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ReturnedWeekOverhoursTimesheetEvent : TimesheetEventBase<TimeSpan>
    {
        public override string EventName => Resources.ReturnedWeekOverhoursTimesheetEvent;
    }
}
