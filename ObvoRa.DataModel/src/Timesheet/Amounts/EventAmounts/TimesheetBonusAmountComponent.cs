/*
 * A bonus pay line listed with OrderIndex 1. It is built either from given rates and a duration,
 * or from a driver bonus setting. In the second case, TimesheetRatesFactory supplies one
 * amount-type rate from the timesheet amounts, and the component counts in Amount units.
 */
using System.Collections.Generic;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetBonusAmountComponent : TimesheetAmountComponentBase
    {
        public override string EventName { get { return Resources.TimesheetAmountsEventBonus; } }

        public override TimesheetAmountComponentType AmountComponentType { get { return TimesheetAmountComponentType.Bonus; } }
        
        public override int OrderIndex => 1;

        public TimesheetBonusAmountComponent(
            IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit,
            System.TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// The same Amount unit goes both to the rate factory and to the base, so the rate and the
        /// component agree on how quantities are counted; no initial duration is passed on this
        /// path.
        /// </summary>
        public TimesheetBonusAmountComponent(TimesheetAmounts amounts, DriverBonusAdditionalRate bonusRate)
            : base(CreateRate(amounts, bonusRate, TimesheetAmountCalculationUnitType.Amount), TimesheetAmountCalculationUnitType.Amount)
        {
        }

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts, DriverBonusAdditionalRate bonusRate, TimesheetAmountCalculationUnitType calculationUnit)
            => TimesheetRatesFactory.GetRateForConfiguration(bonusRate, amounts, TimesheetRateType.AmountRate, calculationUnit);
    }
}
