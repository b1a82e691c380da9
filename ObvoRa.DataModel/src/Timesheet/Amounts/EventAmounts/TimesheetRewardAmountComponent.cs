/*
 * A reward pay line listed with OrderIndex 1. It is built either from given rates and a duration,
 * or from a driver reward setting. In the second case, TimesheetRatesFactory supplies one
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
    public class TimesheetRewardAmountComponent : TimesheetAmountComponentBase
    {
        public override string EventName { get { return Resources.TimesheetAmountsEventReward; } }

        public override TimesheetAmountComponentType AmountComponentType { get { return TimesheetAmountComponentType.Reward; } }
        
        public override int OrderIndex => 1;

        public TimesheetRewardAmountComponent(
            IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit,
            System.TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// The Amount unit is passed both to the rate factory and to the base so they agree; no
        /// initial duration is given on this path.
        /// </summary>
        public TimesheetRewardAmountComponent(TimesheetAmounts amounts, DriverRewardAdditionalRate rewardRate)
            : base(CreateRate(amounts, rewardRate, TimesheetAmountCalculationUnitType.Amount), TimesheetAmountCalculationUnitType.Amount)
        {
        }

        /// <summary>
        /// The unit parameter lets the factory build a rate matching the component's counting unit,
        /// which the constructor fixes to Amount.
        /// </summary>
        private static ITimesheetRate CreateRate(TimesheetAmounts amounts, DriverRewardAdditionalRate rewardRate, TimesheetAmountCalculationUnitType calculationUnit)
            => TimesheetRatesFactory.GetRateForConfiguration(rewardRate, amounts, TimesheetRateType.AmountRate, calculationUnit);
    }
}
