/*
 * Provides the foreign-country work on holiday component. It maps to
 * ForeignCountrySundayOrHolidayWork rather than to an enum member named after the class.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.Localization.Properties;

    public class TimesheetAmountsForeignCountryWorkOnHolidayComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes true as the fourth base argument, whereas the addition for holiday work component
        /// passes false.
        /// </summary>
        public TimesheetAmountsForeignCountryWorkOnHolidayComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryWorkOnHolidayComponent_EventName;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.ForeignCountrySundayOrHolidayWork;
            }
        }

        /// <summary>
        /// Returns -1, unlike the addition for holiday work component, which keeps the base order
        /// index.
        /// </summary>
        public override int OrderIndex => -1;
    }
}
