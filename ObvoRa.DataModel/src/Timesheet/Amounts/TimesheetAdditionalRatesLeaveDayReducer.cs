/*
 * Reduces a driver's additional rates in place, in proportion to the share of planned hours lost
 * to leave. The EU work rate follows the contract's lump-sum options plus a configuration flag for
 * unpaid leave, while the bonus and reward rates follow the contract's additional-rates options.
 * Each share is the ratio of minutes to reduce over planned minutes from LeaveReducerRate, and
 * that share of the rate is subtracted, rounded to cents. The user-modified variant leaves the
 * rates unchanged.
 */
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataAccess.Entities;
using System;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetAdditionalRatesLeaveDayReducer : ITimesheetAdditionalRatesReducer
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;
                
        public TimesheetAdditionalRatesLeaveDayReducer(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public void ReduceAdditionalRates(DriverAdditionalRates additionalRates, DateTime periodStartDate, DateTime periodEndDate,
            TimesheetPartModel timesheetPart, DriverContract contract)
        {
            ReduceEuWorkRate(additionalRates, periodStartDate, periodEndDate, timesheetPart, contract);
            ReduceBonusAndRewardsRates(additionalRates, periodStartDate, periodEndDate, timesheetPart, contract);
        }

        public void ReduceUserModifiedBounsRates(DriverAdditionalRates additionalRates, DateTime periodStartDate, DateTime periodEndDate,
           TimesheetPartModel timesheetPart, DriverContract contract)
        {
            //no user modified rate used
        }

        private void ReduceEuWorkRate(DriverAdditionalRates additionalRates, DateTime periodStartDate, DateTime periodEndDate,
            TimesheetPartModel timesheetPart, DriverContract contract)
        {
            // Nothing is done when the configuration disables reductions on absence, or when
            // neither contract flag nor the configuration's unpaid-leave flag asks for a
            // reduction.
            if (_timesheetConfiguration.DontReduceComponentsOnAbsence || (!contract.LumpSumOptions.ReduceRatesForLeave &&
                                                                          !contract.LumpSumOptions.ReduceRatesForNotPaidLeave &&
                                                                          !_timesheetConfiguration.NotPaidLeaveAlywasReducePayment))
            {
                return;
            }
                  
            // The first calculator uses the contract's leave flags; the second counts only unpaid
            // leave, and only when the configuration flag is set.
            var leaveReducerRate = new LeaveReducerRate(contract.LumpSumOptions.ReduceRatesForLeave,
                contract.LumpSumOptions.ReduceRatesForNotPaidLeave);

            leaveReducerRate.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            var leaveReducerRateForNotPaidLeave = new LeaveReducerRate(false,
                _timesheetConfiguration.NotPaidLeaveAlywasReducePayment);

            leaveReducerRateForNotPaidLeave.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            // The ratio is in minutes, for example 2400 of 9600 planned minutes gives 0.25. It is
            // null when nothing is planned, which makes ReduceAmountRate leave the rate as it is.
            var reduceRate = leaveReducerRate.PlannedHours.TotalMinutes > 0
                ? (decimal?) (leaveReducerRate.HoursToReduce.TotalMinutes / leaveReducerRate.PlannedHours.TotalMinutes)
                : null;

            var reduceRateNotPaidLeave = leaveReducerRateForNotPaidLeave.PlannedHours.TotalMinutes > 0
                ? (decimal?) (leaveReducerRateForNotPaidLeave.HoursToReduce.TotalMinutes/
                              leaveReducerRateForNotPaidLeave.PlannedHours.TotalMinutes)
                : null;

            // The contract's own rate takes precedence; the configuration-only unpaid-leave rate
            // applies just when the contract does not ask for the EU addition to be reduced.
            if (contract.LumpSumOptions.ReduceAdditionForEuWork)
            {
                ReduceAmountRate(additionalRates.EuWorkRate, reduceRate);
                return;
            }
            if (_timesheetConfiguration.NotPaidLeaveAlywasReducePayment)
            {
                ReduceAmountRate(additionalRates.EuWorkRate, reduceRateNotPaidLeave);
            }
        }

        private void ReduceBonusAndRewardsRates(DriverAdditionalRates additionalRates, DateTime periodStartDate, DateTime periodEndDate,
            TimesheetPartModel timesheetPart, DriverContract contract)
        {
            if (!contract.AdditionalRatesOptions.ReduceRatesForLeave && !contract.AdditionalRatesOptions.ReduceRatesForNotPaidLeave)
            {
                return;
            }
            
            var leaveReducerRate = new LeaveReducerRate(contract.AdditionalRatesOptions.ReduceRatesForLeave,
                contract.AdditionalRatesOptions.ReduceRatesForNotPaidLeave);

            leaveReducerRate.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            // With no planned hours there is no ratio to apply, so the bonus and reward rates stay
            // as they are.
            if (leaveReducerRate.PlannedHours.TotalMinutes <= 0) return;

            var reduceRate = (decimal)(leaveReducerRate.HoursToReduce.TotalMinutes / leaveReducerRate.PlannedHours.TotalMinutes);

            if (contract.AdditionalRatesOptions.ReduceBonusRate)
            {
                // The bonus is reduced only when its option is ValueOnStart.
                if (additionalRates.BonusRate.Option == DriverAdditionalRateEntity.RatesOptions.ValueOnStart)
                {
                    ReduceAmountRate(additionalRates.BonusRate, reduceRate);
                }
            }

            if (contract.AdditionalRatesOptions.ReduceRewardRate)
            {
                // The reward is reduced only when it holds a value.
                if (additionalRates.RewardRate.Value != null)
                {
                    ReduceAmountRate(additionalRates.RewardRate, reduceRate);
                }
            }
        }

        private void ReduceAmountRate(DriverAdditionalRateBase toReduce, decimal? reductionRate)
        {
            if (toReduce.Value == null || reductionRate == null || reductionRate == 1.0m)
            {
                return;
            }

            // The reduction is the rounded share, with midpoints rounded away from zero. For
            // example, value 100 at rate 0.333333 subtracts 33.33, leaving 66.67.
            toReduce.Value -= Math.Round(toReduce.Value.Value * (reductionRate.Value), 2, MidpointRounding.AwayFromZero);

            // Results below one cent, including negatives from a rate above 1, are set to zero.
            if (toReduce.Value != null && toReduce.Value < 0.01m)
            {
                toReduce.Value = 0.0m;
            }
        }
    }
}
