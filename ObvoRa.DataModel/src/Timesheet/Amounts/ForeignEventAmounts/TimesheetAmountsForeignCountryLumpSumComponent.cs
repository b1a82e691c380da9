/*
 * Defines the foreign-country lump sum component. It reports the LumpSumAllRates component type
 * under a localized name and keeps the base order index.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.DataModel.Containers.Dictionaries;
    using ObvoRa.DataModel.Timesheet.Interfaces;

    public class TimesheetAmountsForeignCountryLumpSumComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes true as the fourth base argument.
        /// </summary>
        public TimesheetAmountsForeignCountryLumpSumComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryLumpSumComponent;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                // Maps to LumpSumAllRates, which has no ForeignCountry prefix, unlike the types of
                // the duty lump sum and lump sum settlement components.
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.LumpSumAllRates;
            }
        }
    }
}
