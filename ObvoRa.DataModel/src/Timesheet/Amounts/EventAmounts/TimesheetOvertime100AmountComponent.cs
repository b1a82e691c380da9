/*
 * An overtime-100 hour payment line, counted in Hours when built from timesheet amounts. Its rate
 * comes from the same TimesheetOverhoursRateCreator call as the over-plan and overtime-50
 * components, using amounts, configuration and an additional hour rate.
 */
using System.Collections.Generic;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetOvertime100AmountComponent : TimesheetAmountComponentBase
    {
        public override string EventName { get { return Resources.TimesheetOvertime100AmountName; } }

        public override TimesheetAmountComponentType AmountComponentType { get { return TimesheetAmountComponentType.Overtime100; } }

        public TimesheetOvertime100AmountComponent(
            IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit,
            System.TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Begins with an additional hour rate of 0 until ReloadRate supplies a different one.
        /// </summary>
        public TimesheetOvertime100AmountComponent(TimesheetAmounts amounts, TimesheetConfiguration configuration)
            : base(CreateRate(amounts, 0.0m, configuration), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        public override void ReloadRate(TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
            // Rates are cleared before the new one is added, so a reload replaces the rate rather
            // than accumulating rates.
            Rates.ClearRates();
            Rates.AddRate(CreateRate(amounts, additionalHourRate, configuration));
        }

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
            var factory = new TimesheetOverhoursRateCreator();
            // The creator sees only amounts, the additional hour rate and configuration, so the
            // result does not vary with the calling component.
            return factory.CreateRate(amounts, additionalHourRate, configuration);
        }
    }
}
