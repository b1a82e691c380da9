using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Models;
using System;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// Like the deduction reducer, it gets both the current and the initial month rate, so
    /// reductions need not compound.
    /// </summary>
    public interface ITimesheetContractDataDayReducer
    {
        /// <summary>
        /// Either rate from contract or contract override rate
        /// </summary>
        decimal ReduceMonthRate(decimal monthRate, decimal initialMonthRate, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract);
    }
}
