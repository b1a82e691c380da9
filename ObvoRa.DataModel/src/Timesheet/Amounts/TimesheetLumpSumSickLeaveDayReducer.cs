/*
 * Lowers lump-sum rates for sick leave by one thirtieth of the contract's original rate per sick
 * day. SickLeaveReducerRate supplies the day counts. Each rate group enabled on the contract is
 * then reduced, or cleared when sick leave covers every working day. The object being lowered is
 * the already prorated one, while the per-day share is taken from the contract's unprorated
 * LumpSumRates.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetLumpSumSickLeaveDayReducer : ITimesheetLumpSumRateReducer
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetLumpSumSickLeaveDayReducer(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public void ReduceLumpSumRate(DriverLumpSumRates lumpSumRates, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            // Only the contract option enables this reducer; DontReduceComponentsOnAbsence is not
            // checked here.
            if (!contract.LumpSumOptions.ReduceRatesForSickLeave)
                return;

            var leavesReducerRate = new SickLeaveReducerRate(_timesheetConfiguration);
            leavesReducerRate.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            // Unlike the leave reducer, a group whose option is off is left untouched, with no
            // fallback from the configuration.
            if (contract.LumpSumOptions.ReduceAllRates)
            {
                // The rate is cleared when WorkingDaysToReduce equals WorkingDays, that is, when
                // sick leave covers every working day the calculator counts.
                ReduceRateAmount(lumpSumRates.AllRates, contract.LumpSumRates.AllRates, leavesReducerRate.DaysToReduce, leavesReducerRate.WorkingDaysToReduce == leavesReducerRate.WorkingDays);
            }

            if (contract.LumpSumOptions.ReduceOverhoures)
            {
                ReduceRateAmount(lumpSumRates.OvertimeRate, contract.LumpSumRates.OvertimeRate, leavesReducerRate.DaysToReduce, leavesReducerRate.WorkingDaysToReduce == leavesReducerRate.WorkingDays);
                ReduceRateTime(lumpSumRates.OvertimeFiftyPercentRate, contract.LumpSumRates.OvertimeFiftyPercentRate, leavesReducerRate.DaysToReduce, leavesReducerRate.WorkingDaysToReduce == leavesReducerRate.WorkingDays);
                ReduceRateTime(lumpSumRates.OvertimeOneHundredPercentRate, contract.LumpSumRates.OvertimeOneHundredPercentRate, leavesReducerRate.DaysToReduce, leavesReducerRate.WorkingDaysToReduce == leavesReducerRate.WorkingDays);
            }

            if (contract.LumpSumOptions.ReduceNightWork)
            {
                ReduceRateAmount(lumpSumRates.NightRate, contract.LumpSumRates.NightRate, leavesReducerRate.DaysToReduce, leavesReducerRate.WorkingDaysToReduce == leavesReducerRate.WorkingDays);
                ReduceRateTime(lumpSumRates.NightHourRate, contract.LumpSumRates.NightHourRate, leavesReducerRate.DaysToReduce, leavesReducerRate.WorkingDaysToReduce == leavesReducerRate.WorkingDays);
            }

            if (contract.LumpSumOptions.ReduceDuty)
            {
                ReduceRateAmount(lumpSumRates.DutyRate, contract.LumpSumRates.DutyRate, leavesReducerRate.DaysToReduce, leavesReducerRate.WorkingDaysToReduce == leavesReducerRate.WorkingDays);
                ReduceRateTime(lumpSumRates.DutyFiftyPercentRate, contract.LumpSumRates.DutyFiftyPercentRate, leavesReducerRate.DaysToReduce, leavesReducerRate.WorkingDaysToReduce == leavesReducerRate.WorkingDays);
                ReduceRateTime(lumpSumRates.DutyOneHundredRate, contract.LumpSumRates.DutyOneHundredRate, leavesReducerRate.DaysToReduce, leavesReducerRate.WorkingDaysToReduce == leavesReducerRate.WorkingDays);
            }
        }

        /// <summary>
        /// Removes daysToReduce thirtieths of the original rate, rounded to cents; for example, 3
        /// days of a 600.00 rate removes 60.00. A null in either value skips the change.
        /// </summary>
        protected void ReduceRateAmount(DriverAmountLumpSum toReduce, DriverAmountLumpSum rate, int daysToReduce, bool clearValue)
        {
            if (toReduce.Value == null || rate.Value == null)
            {
                return;
            }
            if (clearValue)
            {
                toReduce.Value = 0.0m;
                return;
            }

            var toReduceRate = Math.Round(daysToReduce * rate.Value.Value / 30.0m, 2, MidpointRounding.AwayFromZero);

            toReduce.Value -= toReduceRate;

            // A result below one cent, including a negative one, becomes zero.
            if (toReduce.Value < 0.01m)
            {
                toReduce.Value = 0.0m;
            }
        }

        protected void ReduceRateTime(DriverTimeLumpSum toReduce, DriverTimeLumpSum rate, int daysToReduce, bool clearValue)
        {
            if (toReduce.Value == null || rate.Value == null)
            {
                return;
            }

            if (clearValue)
            {
                toReduce.Value = TimeSpan.Zero;
                return;
            }

            // The per-day share is computed on ticks with integer division, and seconds and
            // smaller parts are then dropped; for example, 1 day of a 10 h rate removes 20 min.
            var timeToReduceRate = new TimeSpan(((long)daysToReduce) * rate.Value.Value.Ticks / (30));
            timeToReduceRate = new TimeSpan(timeToReduceRate.Days, timeToReduceRate.Hours, timeToReduceRate.Minutes, 0);
            toReduce.Value -= timeToReduceRate;

            // A result of zero or below is clamped to zero.
            if (toReduce.Value <= TimeSpan.Zero)
            {
                toReduce.Value = TimeSpan.Zero;
            }
        }
    }
}
