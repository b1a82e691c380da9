/*
 * A TimeSpan child event for driving time, named from a localized resource.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class DrivingTimesheetChildEvent : TimesheetChildEventBase
    {
        public override string EventName => Resources.DrivingTimesheetChildEvent;
    }
}
