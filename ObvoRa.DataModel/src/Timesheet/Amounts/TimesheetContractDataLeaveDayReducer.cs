/*
 * Reduces a monthly contract rate by the share of planned hours in a timesheet part that fell on
 * leave. Two LeaveReducerRate instances are run over the same period, one with the contract's
 * leave flags and one with only the configuration's not-paid-leave flag. Each yields a ratio of
 * hours to reduce over planned hours, and the contract's ReduceMonthRate flag picks which ratio is
 * applied.
 */
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using System;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetContractDataLeaveDayReducer : ITimesheetContractDataDayReducer
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetContractDataLeaveDayReducer(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public decimal ReduceMonthRate(decimal monthRate, decimal initialMonthRate, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            if (_timesheetConfiguration.ReduceBasePaymentOnLeaves)
            {
                return monthRate;
            }
            
            if (!contract.ReduceContractDataForLeave && !contract.ReduceContractDataForNotPaidLeave &&
                !_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
            {
                return monthRate;
            }

            // The not-paid-leave flag is on if either the contract or the configuration asks for
            // it.
            var leaveReducer = new LeaveReducerRate(contract.ReduceContractDataForLeave, contract.ReduceContractDataForNotPaidLeave || _timesheetConfiguration.NotPaidLeaveAlywasReducePayment);
            leaveReducer.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            // Counts only not-paid leave, and only when the configuration forces it, regardless of
            // the contract's flags.
            var absenceReducer = new LeaveReducerRate(false, _timesheetConfiguration.NotPaidLeaveAlywasReducePayment);
            absenceReducer.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            // Ratio of reducible to planned minutes, e.g. 2400 of 9600 gives 0.25; null when no
            // hours are planned, which later leaves the rate unchanged.
            var paidReductionRate = leaveReducer.PlannedHours.TotalMinutes > 0 ? (decimal?)(leaveReducer.HoursToReduce.TotalMinutes / leaveReducer.PlannedHours.TotalMinutes) : null;
            var notPaidReductionRate = absenceReducer.PlannedHours.TotalMinutes > 0 ? (decimal?)(absenceReducer.HoursToReduce.TotalMinutes / absenceReducer.PlannedHours.TotalMinutes) : null;

            if (contract.ReduceMonthRate)
            {
                return ReduceAmountRate(monthRate, paidReductionRate);
            }
            else if (_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
            {
                return ReduceAmountRate(monthRate, notPaidReductionRate);
            }

            return monthRate;
        }

        private decimal ReduceAmountRate(decimal toReduce, decimal? reductionRate)
        {
            // No rate leaves the amount unchanged; a rate of 1 reduces it to zero.
            if (!reductionRate.HasValue)
            {
                return toReduce;
            }

            // The reduction is rounded to cents before subtracting, e.g. 3000 at 0.25 becomes
            // 2250.
            toReduce -= Math.Round(toReduce * reductionRate.Value, 2, MidpointRounding.AwayFromZero);

            // Anything under one cent, including a negative result from a ratio above 1, becomes
            // zero.
            if (toReduce < 0.01m)
            {
                toReduce = 0;
            }

            return toReduce;
        }
    }
}
