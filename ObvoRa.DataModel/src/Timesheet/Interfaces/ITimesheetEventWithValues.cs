/*
 * An event holding typed cells keyed by date, also exposed as a value array and a tooltip array;
 * RefreshValue takes a day and its new value.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetEventWithValues<T> : ITimesheetEvent
    {
        IDictionary<DateTime, ITimesheetCell<T>> TimesheetDateToValue { get; }

        TimesheetCell<T>[] TimesheetValuesArray { get; }

        ITimesheetCell<T>[] TimesheetToolTipArray { get; }

        void RefreshValue(TimesheetDaySettings dayData, T newValue);
    }
}
