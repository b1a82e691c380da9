/*
 * Lowers a contract's lump-sum rates in place by the share of planned hours lost to leave. Two
 * LeaveReducerRate ratios are worked out. The first covers the leaves that the contract or the
 * configuration says to reduce. The second covers not-paid leave only, and only when the
 * configuration forces it. Each rate group (all rates, overtime, duty, night, and their hour
 * forms) uses the first ratio when its contract option is set. Otherwise it uses the second ratio,
 * provided forced not-paid reduction is on.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using System;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetLumpSumLeaveDayReducer : ITimesheetLumpSumRateReducer
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetLumpSumLeaveDayReducer(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public void ReduceLumpSumRate(DriverLumpSumRates lumpSumRates, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            // The global switch that disables absence reduction overrides every contract option.
            if (_timesheetConfiguration.DontReduceComponentsOnAbsence)
            {
                return;
            }

            // With no kind of leave to reduce, neither ratio is computed and the rates stay as
            // they are.
            if (!contract.LumpSumOptions.ReduceRatesForLeave && !contract.LumpSumOptions.ReduceRatesForNotPaidLeave && !_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
            {
                return;
            }

            // The first flag follows the contract's leave option; the second covers not-paid
            // leave, set from either the contract or the forced configuration setting.
            var allLeavesReducerRate = new LeaveReducerRate(contract.LumpSumOptions.ReduceRatesForLeave, contract.LumpSumOptions.ReduceRatesForNotPaidLeave || _timesheetConfiguration.NotPaidLeaveAlywasReducePayment);
            allLeavesReducerRate.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);
            // This ratio counts only not-paid leave, and only when the configuration forces it;
            // groups whose contract option is off fall back to it.
            var onlyNotPaidLeavesReducerRate = new LeaveReducerRate(false, _timesheetConfiguration.NotPaidLeaveAlywasReducePayment);
            onlyNotPaidLeavesReducerRate.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);
            // Each ratio is reduced minutes over planned minutes; for example, 16 h of leave
            // against 160 h planned gives 0.1. With no planned minutes the ratio is null, and the
            // reduce methods then leave the rate untouched.
            var allReductionRate = allLeavesReducerRate.PlannedHours.TotalMinutes > 0 ? (decimal?)(allLeavesReducerRate.HoursToReduce.TotalMinutes / allLeavesReducerRate.PlannedHours.TotalMinutes) : null;
            var onlyNotPaidReduction = onlyNotPaidLeavesReducerRate.PlannedHours.TotalMinutes > 0 ? (decimal?)(onlyNotPaidLeavesReducerRate.HoursToReduce.TotalMinutes / onlyNotPaidLeavesReducerRate.PlannedHours.TotalMinutes) : null;

            if (contract.LumpSumOptions.ReduceAllRates)
            {
                ReduceAmountRate(lumpSumRates.AllRates, allReductionRate);
            }
            else
                if (_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
                ReduceAmountRate(lumpSumRates.AllRates, onlyNotPaidReduction);

            if (contract.LumpSumOptions.ReduceOverhoures)
            {
                ReduceAmountRate(lumpSumRates.OvertimeRate, allReductionRate);
            }
            else
                if (_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
                ReduceAmountRate(lumpSumRates.OvertimeRate, onlyNotPaidReduction);

            if (contract.LumpSumOptions.ReduceDuty)
            {
                ReduceAmountRate(lumpSumRates.DutyRate, allReductionRate);
            }
            else
                if (_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
                ReduceAmountRate(lumpSumRates.DutyRate, onlyNotPaidReduction);

            if (contract.LumpSumOptions.ReduceNightWork)
            {
                ReduceAmountRate(lumpSumRates.NightRate, allReductionRate);
            }
            else
                if (_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
                ReduceAmountRate(lumpSumRates.NightRate, onlyNotPaidReduction);

            // The night hour rate follows ReduceNightWork, the same option as the night amount
            // above.
            if (contract.LumpSumOptions.ReduceNightWork)
            {
                ReduceHoursRate(lumpSumRates.NightHourRate, allReductionRate);
            }
            else
                if (_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
                ReduceHoursRate(lumpSumRates.NightHourRate, onlyNotPaidReduction);

            if (contract.LumpSumOptions.ReduceOverhoures)
            {
                ReduceHoursRate(lumpSumRates.OvertimeFiftyPercentRate, allReductionRate);
                ReduceHoursRate(lumpSumRates.OvertimeOneHundredPercentRate, allReductionRate);
            }
            else
                if (_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
            {
                ReduceHoursRate(lumpSumRates.OvertimeFiftyPercentRate, onlyNotPaidReduction);
                ReduceHoursRate(lumpSumRates.OvertimeOneHundredPercentRate, onlyNotPaidReduction);
            }

            if (contract.LumpSumOptions.ReduceDuty)
            {
                ReduceHoursRate(lumpSumRates.DutyFiftyPercentRate, allReductionRate);
                ReduceHoursRate(lumpSumRates.DutyOneHundredRate, allReductionRate);
            }
            else
                if (_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
            {
                ReduceHoursRate(lumpSumRates.DutyFiftyPercentRate, onlyNotPaidReduction);
                ReduceHoursRate(lumpSumRates.DutyOneHundredRate, onlyNotPaidReduction);
            }
        }

        /// <summary>
        /// Multiplies the duration by one minus the ratio and passes the result through
        /// TrimSeconds; for example, 10 h at a ratio of 0.25 becomes 7 h 30 min. A null value or a
        /// null ratio skips the change.
        /// </summary>
        protected void ReduceHoursRate(DriverTimeLumpSum toReduce, decimal? reductionRate)
        {
            if (!toReduce.Value.HasValue || !reductionRate.HasValue || reductionRate.Value == 1.0m)
            {
                return;
            }

            toReduce.Value = TimeSpan.FromTicks((long)(toReduce.Value.Value.Ticks * (1.0m - reductionRate.Value))).TrimSeconds();

            if (toReduce.Value.HasValue)
            {
                // A ratio above 1 makes the product negative, so the result is clamped to zero.
                if (toReduce.Value.Value < TimeSpan.Zero)
                    toReduce.Value = TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Subtracts the value times the ratio, rounded to cents away from zero; for example,
        /// 1000.00 at a ratio of 0.1 loses 100.00 and keeps 900.00.
        /// </summary>
        private void ReduceAmountRate(DriverAmountLumpSum toReduce, decimal? reductionRate)
        {
            if (toReduce.Value == null || reductionRate == null || reductionRate == 1.0m)
            {
                return;
            }

            toReduce.Value -= Math.Round(toReduce.Value.Value * reductionRate.Value, 2, MidpointRounding.AwayFromZero);
            if (toReduce.Value != null)
            {
                // Any result below one cent, including a negative one, becomes zero.
                if (toReduce.Value.Value < 0.01m) toReduce.Value = 0.0m;
            }
        }
    }
}
