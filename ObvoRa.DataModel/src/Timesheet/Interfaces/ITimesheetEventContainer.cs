/*
 * An event that groups other timesheet events as its items.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetEventContainer : ITimesheetEvent
    {
        IEnumerable<ITimesheetEvent> Items { get; }
    }
}
