/*
 * A TimeSpan timesheet event for Duty50 values, named from a localized resource.
 */
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class Duty50TimesheetEvent : TimesheetEventBase<TimeSpan>
    {
        public override string EventName => Resources.Duty50TimesheetEvent;
    }
}
