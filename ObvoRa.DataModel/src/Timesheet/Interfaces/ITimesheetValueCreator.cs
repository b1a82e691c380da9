/*
 * Creates timesheet values, either from a given value or without one.
 */
namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetValueCreator<T>
    {
        ITimesheetValue<T> CreateValue(T value);

        ITimesheetValue<T> CreateValue();
    }
}
