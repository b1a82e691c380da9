/*
 * A parent event holding child events of the same value type; children are added and initialized
 * through it, and RefreshAfterChildChanged receives the changed day and value difference.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    /// <summary>
    /// Represents only container for child events
    /// </summary>
    public interface ITimesheetParentEvent<T> : ITimesheetEvent
    {
        IList<ITimesheetChildEvent<T>> ChildEvents { get; }

        void AddChild(ITimesheetChildEvent<T> child);

        void InitChildren();

        void RefreshAfterChildChanged(TimesheetDaySettings changedDaySettings, T valueDiff);
    }
}
