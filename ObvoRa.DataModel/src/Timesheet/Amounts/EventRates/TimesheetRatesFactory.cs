/*
 * Dispatches on the configured option in one static switch with no shared state, so it can be
 * called from component constructors. Value-style options become a fixed or const rate depending
 * on the component's unit. Percentage options instead receive the shared TimesheetAmounts and the
 * rate type, and some also get the configured Value. Unmatched options end in an exception.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    /// <summary>
    /// Maps a contract's rate option to the concrete rate object that computes an additional
    /// amount.
    /// </summary>
    public class TimesheetRatesFactory
    {
        /// <summary>
        /// rateConfiguration must be non-null, since Option is read without a check. The amounts
        /// and rateType arguments only matter for the percentage branches; value branches ignore
        /// them.
        /// </summary>
        public static ITimesheetRate GetRateForConfiguration(
            DriverAdditionalRateBase rateConfiguration,
            TimesheetAmounts amounts,
            TimesheetRateType rateType,
            TimesheetAmountCalculationUnitType componentCalculationUnit)
        {
            switch (rateConfiguration.Option)
            {
                case DriverAdditionalRateEntity.RatesOptions.FixedValues:
                case DriverAdditionalRateEntity.RatesOptions.None:
                case DriverAdditionalRateEntity.RatesOptions.USER_DEFINED:
                case DriverAdditionalRateEntity.RatesOptions.Amount:
                case DriverAdditionalRateEntity.RatesOptions.Rate:
                case DriverAdditionalRateEntity.RatesOptions.RatePerHour:
                case DriverAdditionalRateEntity.RatesOptions.Value:
                case DriverAdditionalRateEntity.RatesOptions.ValueOnStart:
                    // Per-period fixed values go to TimesheetConstRate with the nullable Value as
                    // is. Other units use TimesheetFixedRate, where a missing value counts as
                    // zero.
                    if (componentCalculationUnit == TimesheetAmountCalculationUnitType.Fixed)
                        return new TimesheetConstRate(rateConfiguration.Value);

                    return new TimesheetFixedRate(rateConfiguration.Value ?? 0.0m);

                // Both fifty-percent options pass no configured Value, so any Value stored on the
                // contract has no effect here.
                case DriverAdditionalRateEntity.RatesOptions.FiftyPercentPayment:
                case DriverAdditionalRateEntity.RatesOptions.FiftyPercent:
                    return new TimesheetFiftyPercentFromAmount(amounts, rateType);

                // Like the fifty-percent branch, the configured Value is not passed on.
                case DriverAdditionalRateEntity.RatesOptions.PercentPayment:
                case DriverAdditionalRateEntity.RatesOptions.HundredPercent:
                    return new TimesheetOneHundredPercentFromAmount(amounts, rateType);

                case DriverAdditionalRateEntity.RatesOptions.PercentOfMinimalRatePayment:
                case DriverAdditionalRateEntity.RatesOptions.Percentage:
                case DriverAdditionalRateEntity.RatesOptions.Percent:
                    // Value is passed still nullable, unlike the fixed branch, which substitutes
                    // zero; a null reaches the rate object unchanged.
                    return new TimesheetPercentFromAmountRate(rateConfiguration.Value, amounts, rateType);

                case DriverAdditionalRateEntity.RatesOptions.PayMinimalRatePlusPercentPayment:
                case DriverAdditionalRateEntity.RatesOptions.PercentFixedBase:
                    // These options share one rate class with the same inputs as the percentage
                    // branch above but a different class.
                    return new TimesheetPercentFromMinimalRate(rateConfiguration.Value, amounts, rateType);

                case DriverAdditionalRateEntity.RatesOptions.MinimalRatePlusPercentForPreviousEvents:
                    // This is the only option mapped to TimesheetPercentFromAmountAndLumpSumRate.
                    return new TimesheetPercentFromAmountAndLumpSumRate(rateConfiguration.Value, amounts, rateType);

                default:
                    // An option with no case here makes component construction fail, so each new
                    // RatesOptions value needs a branch.
                    throw new Exception("No rate found.");
            }
        }
    }
}
