/*
 * Represents a bonus amount within foreign-country timesheet amounts and reuses the base component
 * for country, rate and unit handling.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.Localization.Properties;

    public class TimesheetAmountsForeignCountryBonusComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes true as the fourth base argument and forwards the other three values unchanged.
        /// </summary>
        public TimesheetAmountsForeignCountryBonusComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                // Reads the general TimesheetAmountsBonus resource rather than a
                // ForeignCountry-prefixed one, so editing that resource text affects any other
                // place that reads it.
                return Resources.TimesheetAmountsBonus;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.Bonus;
            }
        }
    }
}
