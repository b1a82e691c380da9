/*
 * Declares the foreign-country duty 100 component. It is a thin subclass that fixes the display
 * name, the Duty100 component type and an order index on top of the shared foreign-country base.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.Localization.Properties;

    public class TimesheetAmountsForeignCountryDuty100Component : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes true as the fourth base argument; country, rate and unit pass through unchanged.
        /// </summary>
        public TimesheetAmountsForeignCountryDuty100Component(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryDuty100Component_EventName;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.Duty100;
            }
        }

        /// <summary>
        /// Returns -1, the same value the duty 50 component returns.
        /// </summary>
        public override int OrderIndex => -1;
    }
}
