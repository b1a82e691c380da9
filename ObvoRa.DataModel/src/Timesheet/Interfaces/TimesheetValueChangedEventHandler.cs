/*
 * Callback signature used by ITimesheetValue.ValueChanged, passing the changed value.
 */
namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public delegate void TimesheetValueChangedEventHandler<T>(ITimesheetValue<T> value);
}
