/*
 * Builds the foreign-country extra addition component, the only component here whose display name
 * depends on the instance: the country's NationId chooses between two resource strings. Country,
 * rate and unit go to the base, and the fourth base argument is false.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.DataModel.Containers.Dictionaries;
    using ObvoRa.DataModel.Converters.NationalCodes;
    using ObvoRa.DataModel.Timesheet.Interfaces;

    public class TimesheetAmountsForeignCountryExtraAdditionComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        public TimesheetAmountsForeignCountryExtraAdditionComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, false)
        {
        }

        public override string EventName
        {
            // Country is read on every access, so if the base Country property is null this getter
            // throws a NullReferenceException.
            get
            {
                // Only nation id 1 (Austria) gets the resource suffixed _Austria. Every other
                // country, whichever it is, gets the general name.
                if (this.Country.NationId != NationalityCodesConverter.AustriaCountryCode)
                {
                    return Resources.TimesheetAmountsForeignCountryExtraAdditionComponent;
                }

                return Resources.TimesheetAmountsForeignCountryExtraAdditionComponent_Austria;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                // The component type stays the same whichever name is chosen, so only the display
                // text varies by country.
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.ForeignCountryExtraAdditionComponent;
            }
        }
    }
}
