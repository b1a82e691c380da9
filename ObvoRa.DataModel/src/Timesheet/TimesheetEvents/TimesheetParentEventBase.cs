/*
 * Base for a TimeSpan timesheet event that owns child events. AddChild wires each child back to
 * its parent, and a child's change is added onto the parent's value for the same day. The parent
 * runs confirm and both clear operations on itself first and then on each registered child in
 * order. Subclasses fill the child list in InitChildren.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public abstract class TimesheetParentEventBase : TimesheetEventBase<TimeSpan>, ITimesheetParentEvent<TimeSpan>
    {
        /// <summary>
        /// Children are kept in registration order, and that order is the order used in
        /// ConfirmEvent, ClearCurrentValues, ClearEvent and GetAllRelatedEvents.
        /// </summary>
        protected IList<ITimesheetChildEvent<TimeSpan>> _childEvents = new List<ITimesheetChildEvent<TimeSpan>>();

        public abstract void InitChildren();

        public IList<ITimesheetChildEvent<TimeSpan>> ChildEvents => _childEvents;

        /// <summary>
        /// Appends without a duplicate check and sets the child's Parent to this event, so one
        /// child registered with two parents ends up pointing to the last one.
        /// </summary>
        public void AddChild(ITimesheetChildEvent<TimeSpan> child)
        {
            _childEvents.Add(child);
            child.Parent = this;
        }

        /// <summary>
        /// The new value is the parent's current value for that day plus the difference, starting
        /// from zero when the parent has no cell for the day. For example, a parent at 5h and a
        /// child diff of +1h give 6h, and a diff of -2h on a missing cell gives -2h.
        /// </summary>
        public void RefreshAfterChildChanged(TimesheetDaySettings changedDaySettings, TimeSpan valueDiff)
        {
            TimeSpan initialValue = default(TimeSpan);
            if (TimesheetDateToValue.ContainsKey(changedDaySettings.DayDate))
            {
                initialValue = TimesheetDateToValue[changedDaySettings.DayDate].CellValue.Value;
            }
            RefreshValue(changedDaySettings, initialValue + valueDiff);
        }

        public override void ConfirmEvent()
        {
            base.ConfirmEvent();
            foreach (var childEvent in _childEvents)
            {
                childEvent.ConfirmEvent();
            }
        }

        public override void ClearCurrentValues()
        {
            base.ClearCurrentValues();
            foreach (var childEvent in _childEvents)
            {
                childEvent.ClearCurrentValues();
            }
        }

        public override void ClearEvent()
        {
            base.ClearEvent();
            foreach (var childEvent in _childEvents)
            {
                childEvent.ClearEvent();
            }
        }

        public override bool IsParentEvent => true;

        /// <summary>
        /// Returns a new list holding this event first, followed by its registered children in
        /// order.
        /// </summary>
        public override List<ITimesheetEvent> GetAllRelatedEvents()
        {
            List<ITimesheetEvent> events = new List<ITimesheetEvent>() { this };
            events.AddRange(_childEvents);
            return events;
        }
    }
}
