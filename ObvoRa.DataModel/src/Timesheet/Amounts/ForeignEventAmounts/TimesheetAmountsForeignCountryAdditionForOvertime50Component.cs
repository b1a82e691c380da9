/*
 * Models the foreign-country overtime 50 addition. The base class receives country, rate and
 * calculation unit, and this subclass contributes only a localized event name, a fixed component
 * type and an order index.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.Localization.Properties;

    public class TimesheetAmountsForeignCountryAdditionForOvertime50Component : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes true as the fourth base argument, the same as the overtime 100 component.
        /// </summary>
        public TimesheetAmountsForeignCountryAdditionForOvertime50Component(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryAdditionForOvertime50Component_EventName;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.AdditionForOvertime50;
            }
        }

        /// <summary>
        /// Returns -1, matching overtime 100, so both overtime additions report the same order
        /// index.
        /// </summary>
        public override int OrderIndex => -1;
    }
}
