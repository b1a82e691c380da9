/*
 * A TimeSpan child event for short breaks, named from a localized resource.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ShortBreaksTimesheetChildEvent : TimesheetChildEventBase
    {
        public override string EventName => Resources.ShortBreaksTimesheetChildEvent;
    }
}
