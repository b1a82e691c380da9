/*
 * A parent event grouping the ReturnedOvertime50 and ReturnedOvertime100 child events.
 * InitChildren fetches them from the events locator given at construction and adds them in that
 * order.
 */
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ReturnedOvertimeTimesheetEvent : TimesheetParentEventBase
    {
        private readonly ITimesheetEventsLocator _eventsLocator;

        public override string EventName => Resources.ReturnedOvertimeTimesheetEvent;

        public ReturnedOvertimeTimesheetEvent(ITimesheetEventsLocator eventsLocator)
        {
            _eventsLocator = eventsLocator;
        }

        public override void InitChildren()
        {
            AddChild(_eventsLocator.GetEvent<ReturnedOvertime50TimesheetEvent>());
            AddChild(_eventsLocator.GetEvent<ReturnedOvertime100TimesheetEvent>());
        }
    }
}
