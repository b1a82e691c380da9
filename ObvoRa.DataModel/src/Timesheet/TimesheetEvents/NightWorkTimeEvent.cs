/*
 * A TimeSpan timesheet event for night work time, named from a localized resource string.
 */
using ObvoRa.DataModel.ViolationAlgorithm;
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class NightWorkTimeEvent : TimesheetEventBase<TimeSpan>
    {
        public override string EventName => Resources.NightWorkTimeEvent;
    }
}
