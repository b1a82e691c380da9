/*
 * Builds the per-hour night-work pay line. The contract constructor asks TimesheetRatesFactory for
 * a working-hour rate from the contract's NightHoursRate setting and the current amounts. The base
 * then multiplies the rate sum by Duration.TotalHours and rounds the result to the cent. With that
 * constructor Duration starts at zero, so Amount is zero until a caller sets it.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    /// <summary>
    /// Pay for night-hours work at the contract's night rate, charged per hour of Duration.
    /// </summary>
    public class TimesheetNightHoursWorkAmountComponent : TimesheetAmountComponentBase
    {
        /// <summary>
        /// This rebuild path takes existing rates, and unlike the contract constructor it sets
        /// Duration from its argument.
        /// </summary>
        public TimesheetNightHoursWorkAmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// For example, with a rate sum of 12.40 and Duration set to 2 h 15 min, Amount is 12.40 ×
        /// 2.25 = 27.90.
        /// </summary>
        public TimesheetNightHoursWorkAmountComponent(TimesheetAmounts amounts, DriverContract contract)
            : base(CreateRate(amounts, contract, TimesheetAmountCalculationUnitType.Hours), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventNightHoursWorkTime;
        /// <summary>
        /// A separate short-name resource replaces the base default, which would otherwise repeat
        /// EventName.
        /// </summary>
        public override string EventShortName => Resources.TimesheetAmountsEventNightHoursWorkTimeShortName;
        /// <summary>
        /// The type is NightWork, not LumpSumNightWork, even though the hourly lump-sum night
        /// component reads the same NightHoursRate setting.
        /// </summary>
        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.NightWork;
        /// <summary>
        /// Index 7 sets this line apart from the components that use 1 and from the base default of
        /// 100.
        /// </summary>
        public override int OrderIndex => 7;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts, DriverContract activeContract, TimesheetAmountCalculationUnitType calculationUnit)
        {
            // Same rate source as the hourly lump-sum night component; a change to one should be
            // checked against the other.
            var rate = TimesheetRatesFactory.GetRateForConfiguration(activeContract.AdditionalRates.NightHoursRate, amounts, TimesheetRateType.WorkingHourRate, calculationUnit);
            return rate;
        }
    }
}
