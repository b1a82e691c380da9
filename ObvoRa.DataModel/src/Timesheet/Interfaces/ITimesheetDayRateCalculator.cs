/*
 * Calculates a day rate given the current month's timesheet amounts and one cell holding a time
 * span.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetDayRateCalculator
    {
        void Calculate(TimesheetAmounts currentMonthAmounts, ITimesheetCell<TimeSpan> currentCell);
    }
}
