/*
 * A parent event whose children are the Overtime50 and Overtime100 child events. They are fetched
 * from the events locator only when InitChildren runs, not at construction.
 */
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class OvertimeTimesheetEvent : TimesheetParentEventBase
    {
        private readonly ITimesheetEventsLocator _eventsLocator;

        public override string EventName => Resources.OvertimeTimesheetEvent;

        public OvertimeTimesheetEvent(ITimesheetEventsLocator eventsLocator)
        {
            _eventsLocator = eventsLocator;
        }

        public override void InitChildren()
        {
            var overtime50 = _eventsLocator.GetEvent<Overtime50TimesheetChildEvent>();
            var overtime100 = _eventsLocator.GetEvent<Overtime100TimesheetChildEvent>();
            // Children are added in this order, 50 before 100, which is the order they appear
            // under the parent.
            AddChild(overtime50);
            AddChild(overtime100);
        }
    }
}
