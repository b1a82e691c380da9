/*
 * Reduces a driver's additional rate amounts for sick leave in one timesheet period, changing the
 * passed rate objects in place. A SickLeaveReducerRate built from the configuration supplies the
 * days to reduce and the working-day counts. Each rate the contract enables is then reduced by a
 * daily share of its contract amount, or set to zero when sick leave covers every working day.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetAdditionalRatesSickLeaveDayReducer : ITimesheetAdditionalRatesReducer
    {
        private readonly TimesheetConfiguration _configuration;

        public TimesheetAdditionalRatesSickLeaveDayReducer(TimesheetConfiguration configuration)
        {
            _configuration = configuration;
        }
        public void ReduceAdditionalRates(DriverAdditionalRates additionalRates, DateTime periodStartDate,
            DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            var sickLeaveReducerRate = new SickLeaveReducerRate(_configuration);
            sickLeaveReducerRate.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            // True when every working day of the period is to be reduced, so each reduced rate is
            // cleared instead of prorated.
            bool daysToReducedEqualWorkingDays = sickLeaveReducerRate.WorkingDaysToReduce == sickLeaveReducerRate.WorkingDays;

            if (contract.LumpSumOptions.ReduceRatesForSickLeave)
            {
                if (contract.LumpSumOptions.ReduceAdditionForEuWork)
                    ReduceRateAmount(additionalRates.EuWorkRate, contract.AdditionalRates.EuWorkRate, sickLeaveReducerRate.DaysToReduce, daysToReducedEqualWorkingDays);
            }


            if (contract.AdditionalRatesOptions.ReduceRatesForSickLeave)
            {
                if (contract.AdditionalRatesOptions.ReduceBonusRate)
                {
                    // The bonus is reduced only when its option is Value.
                    if (additionalRates.BonusRate.Option == DriverAdditionalRateEntity.RatesOptions.Value)
                    {
                        ReduceRateAmount(additionalRates.BonusRate, contract.AdditionalRates.BonusRate, sickLeaveReducerRate.DaysToReduce, daysToReducedEqualWorkingDays);
                    }
                }
            }                

            if (contract.AdditionalRatesOptions.ReduceRatesForSickLeave)
            {
                if (contract.AdditionalRatesOptions.ReduceRewardRate)
                {
                    if (additionalRates.RewardRate.Value != null)
                        ReduceRateAmount(additionalRates.RewardRate, contract.AdditionalRates.RewardRate, sickLeaveReducerRate.DaysToReduce, daysToReducedEqualWorkingDays);
                }
            }
        }

        /// <summary>
        /// Changes toReduce in place, using rate for the full contract amount; nothing happens if
        /// either value is null.
        /// </summary>
        protected void ReduceRateAmount(DriverAdditionalRateBase toReduce, DriverAdditionalRateBase rate, int daysToReduce, bool clearValue)
        {
            if (toReduce.Value == null || rate.Value == null)
                return;

            if (clearValue)
            {
                toReduce.Value = 0.0M;
                return;
            }

            // Uses a fixed 30-day divisor; for example, 6 days at a rate of 450.00 gives 6 × 450 /
            // 30 = 90.00, rounded to two decimals.
            var reduceAmount = Math.Round((daysToReduce * rate.Value.Value) / 30.0M, 2, MidpointRounding.AwayFromZero);
            toReduce.Value -= reduceAmount;

            // Results of 0.01 or less, negatives included, become zero.
            if (toReduce.Value <= 0.01M)
                toReduce.Value = 0.0M;
        }
    }
}
