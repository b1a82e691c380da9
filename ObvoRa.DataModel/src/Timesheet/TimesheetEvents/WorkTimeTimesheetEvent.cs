/*
 * A parent event for work time whose seven child events are fetched from the events locator in
 * InitChildren and added in the listed order. GetAllRelatedEvents returns this event followed by
 * its children, leaving out the work-time reduction child.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class WorkTimeTimesheetEvent : TimesheetParentEventBase
    {
        private readonly ITimesheetEventsLocator _eventsLocator;

        public override string EventName => Resources.WorkTimeTimesheetEvent;

        public WorkTimeTimesheetEvent(ITimesheetEventsLocator eventsLocator)
        {
            _eventsLocator = eventsLocator;
        }

        public override void InitChildren()
        {
            AddChild(_eventsLocator.GetEvent<DrivingTimesheetChildEvent>());
            AddChild(_eventsLocator.GetEvent<WorkTimesheetChildEvent>());
            AddChild(_eventsLocator.GetEvent<ShortBreaksTimesheetChildEvent>());
            AddChild(_eventsLocator.GetEvent<WorkTimeReductionChildEvent>());
            AddChild(_eventsLocator.GetEvent<Duty100ToWorkTimeChildEvent>());
            AddChild(_eventsLocator.GetEvent<Duty50ToWorkTimeChildEvent>());
            AddChild(_eventsLocator.GetEvent<AdditionalTimeToWorkTimeChildEvent>());
        }

        public override List<ITimesheetEvent> GetAllRelatedEvents()
        {
            var events = new List<ITimesheetEvent> {this};
            events.AddRange(_childEvents);
            // Removes the reduction child by looking it up again through the locator. This relies
            // on the locator returning the same instance that InitChildren added; otherwise
            // nothing is removed.
            events.Remove(_eventsLocator.GetEvent<WorkTimeReductionChildEvent>());
            return events;
        }
    }
}
