/*
 * TimeSpan timesheet event named by a fixed string, not a localized resource.
 */
using System;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class RestsTimesheetEvent : TimesheetEventBase<TimeSpan>
    {
        public override string EventName => "Odpoczynki dobowe";
    }
}
