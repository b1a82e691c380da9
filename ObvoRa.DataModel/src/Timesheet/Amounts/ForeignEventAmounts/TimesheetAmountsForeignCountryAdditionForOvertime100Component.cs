/*
 * Supplies the foreign-country overtime 100 addition as a base component with a localized display
 * name and a fixed component type. Unlike the other components in this folder it is internal, so
 * only its own assembly can create it.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.Localization.Properties;

    internal class TimesheetAmountsForeignCountryAdditionForOvertime100Component : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Forwards all three arguments unchanged and passes true as the fourth base argument.
        /// </summary>
        public TimesheetAmountsForeignCountryAdditionForOvertime100Component(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit) 
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryAdditionForOvertime100Component_EventName;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                // Maps to AdditionForOvertime100, a member without the ForeignCountry prefix that
                // several other components here use.
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.AdditionForOvertime100;
            }
        }

        /// <summary>
        /// Returns a fixed -1, the value shared by the overtime 50, duty, night work, overhours
        /// minimal payment and work on holiday components; week overtime returns 0.
        /// </summary>
        public override int OrderIndex => -1;
    }
}
