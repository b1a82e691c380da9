/*
 * An over-plan hour payment line, listed with OrderIndex 99 where bonus, reward and EU work use 1.
 * Its rate comes from a TimesheetOverhoursRateCreator fed with the timesheet amounts, the
 * configuration and an additional hour rate, and it counts in Hours.
 */
using System.Collections.Generic;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetOverPlanAmountComponent : TimesheetAmountComponentBase
    {
        public override string EventName 
            => Resources.TimesheetAmountsEventOverPlanAmount;
        public override TimesheetAmountComponentType AmountComponentType
            => TimesheetAmountComponentType.OverPlanPayment;
        public override int OrderIndex
            => 99;

        public TimesheetOverPlanAmountComponent(
            IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit, 
            System.TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Starts with an additional hour rate of 0; ReloadRate later replaces the rate with one
        /// built from a caller-given addition.
        /// </summary>
        public TimesheetOverPlanAmountComponent(TimesheetAmounts amounts, TimesheetConfiguration configuration)
            : base(CreateRate(amounts, 0.0m, configuration), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        public override void ReloadRate(TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
            // Clearing first keeps repeated reloads from leaving old rates next to the new one.
            Rates.ClearRates();
            Rates.AddRate(CreateRate(amounts, additionalHourRate, configuration));
        }

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
            var factory = new TimesheetOverhoursRateCreator();
            // A new creator is made per call and receives only amounts, the additional hour rate
            // and configuration.
            return factory.CreateRate(amounts, additionalHourRate, configuration);
        }
    }
}
