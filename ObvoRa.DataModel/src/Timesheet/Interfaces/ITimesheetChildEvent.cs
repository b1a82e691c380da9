/*
 * A timesheet event that points back to a parent event of the same value type.
 */
namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetChildEvent<T> : ITimesheetEvent
    {
        ITimesheetParentEvent<T> Parent { get; set; }
    }
}
