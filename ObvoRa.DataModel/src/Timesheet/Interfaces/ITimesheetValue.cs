/*
 * A cloneable typed value with current, old and empty states, a change event, and a difference
 * against a confirmed value.
 */
using System;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetValue<T> : ICloneable
    {
        event TimesheetValueChangedEventHandler<T> ValueChanged;

        bool IsEmpty();

        T Value { get; set; }

        T OldValue { get; }

        T EmptyValue { get; }

        T GetDifference(ITimesheetValue<T> confirmedValue);
    }
}
