/*
 * Reduces a deduction for a dated period, given the initial deduction, the timesheet part and the
 * driver contract, and returns the reduced value.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet
{
    public interface ITimesheetDeductionDayReducer
    {
        decimal ReduceDeduction(decimal deduction, decimal initialDeduction, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract);
    }
}
