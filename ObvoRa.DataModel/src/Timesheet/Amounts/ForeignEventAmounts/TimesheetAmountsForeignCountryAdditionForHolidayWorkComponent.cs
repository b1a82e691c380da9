/*
 * Defines a foreign-country timesheet amount component for holiday work addition. Country,
 * currency rate and calculation unit go straight to the shared base, and this subclass fixes only
 * its localized display name and its component type.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.DataModel.Containers.Dictionaries;
    using ObvoRa.DataModel.Timesheet.Interfaces;

    public class TimesheetAmountsForeignCountryAdditionForHolidayWorkComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes false as the fourth base argument, as do the extra addition, night work minimal
        /// payment, overhours minimal payment and week overtime components; every other component
        /// here passes true.
        /// </summary>
        public TimesheetAmountsForeignCountryAdditionForHolidayWorkComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, false)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryAdditionForHolidayWorkComponent;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.ForeignCountryAdditionForHolidayWork;
            }
        }
    }
}
