/*
 * Day-by-day TimeSpan timesheet event that only supplies its localized display name.
 */
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class UnauthorizedBreaksTimesheetEvent : TimesheetEventBase<TimeSpan>
    {
        public override string EventName => Resources.UnauthorizedBreaksTimesheetEvent;
    }
}
