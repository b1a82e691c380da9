/*
 * A TimeSpan child event for work, named from a localized resource.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class WorkTimesheetChildEvent : TimesheetChildEventBase
    {
        public override string EventName => Resources.WorkTimesheetChildEvent;
    }
}
