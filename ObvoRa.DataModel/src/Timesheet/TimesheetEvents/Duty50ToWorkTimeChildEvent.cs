/*
 * TimeSpan child event counted under the work-time parent, with a localized name.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class Duty50ToWorkTimeChildEvent : TimesheetChildEventBase
    {
        public override string EventName => Resources.Duty50ToWorkTimeChildEvent;
    }
}
