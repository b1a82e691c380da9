/*
 * An overtime-50 hour payment line, counted in Hours when built from timesheet amounts. Its rate
 * is produced by a TimesheetOverhoursRateCreator from the timesheet amounts, the configuration and
 * an additional hour rate, and can be rebuilt later through ReloadRate.
 */
using System.Collections.Generic;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetOvertime50AmountComponent : TimesheetAmountComponentBase
    {
        public override string EventName { get { return Resources.TimesheetOvertime50AmountName; } }

        public override TimesheetAmountComponentType AmountComponentType { get { return TimesheetAmountComponentType.Overtime50; } }

        public TimesheetOvertime50AmountComponent(
            IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit,
            System.TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// The first rate uses an additional hour rate of 0; a later ReloadRate call supplies the
        /// real addition.
        /// </summary>
        public TimesheetOvertime50AmountComponent(TimesheetAmounts amounts, TimesheetConfiguration configuration)
            : base(CreateRate(amounts, 0.0m, configuration), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
            var factory = new TimesheetOverhoursRateCreator();
            // The same three inputs are passed here as in the over-plan and overtime-100
            // components.
            return factory.CreateRate(amounts, additionalHourRate, configuration);
        }

        public override void ReloadRate(TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
            // Clearing before adding leaves only the freshly built rate after each reload.
            Rates.ClearRates();
            Rates.AddRate(CreateRate(amounts, additionalHourRate, configuration));
        }
    }
}
