/*
 * Represents lump-sum overtime. The driver's OvertimeRate becomes one constant rate with the Fixed
 * unit, so the amount is that value rounded to two decimals, whatever Duration holds. The order
 * index and short name keep the base defaults.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetLumpSumOvertimeRateAmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetLumpSumOvertimeRateAmountComponent(IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        public TimesheetLumpSumOvertimeRateAmountComponent(DriverLumpSumRates lumpSumRates)
            : base(CreateRate(lumpSumRates), TimesheetAmountCalculationUnitType.Fixed)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventLumpSumOvertimeRate;

        public override TimesheetAmountComponentType AmountComponentType =>
            TimesheetAmountComponentType.LumpSumOvertime;

        /// <summary>
        /// Public, unlike the rate helpers of the other components, so code outside the class can
        /// build the same constant rate.
        /// </summary>
        public static ITimesheetRate CreateRate(DriverLumpSumRates lumpSumRates)
        {
            return new TimesheetConstRate(lumpSumRates.OvertimeRate.Value);
        }
    }
}
