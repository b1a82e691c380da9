/*
 * Declares the foreign-country night work component. It is built on the base with true as the
 * fourth argument and has a localized event name, the NightWork component type and an order index
 * of -1.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.Localization.Properties;

    public class TimesheetAmountsForeignCountryNightWorkComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        public TimesheetAmountsForeignCountryNightWorkComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryNightWorkComponent_EventName;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.NightWork;
            }
        }

        /// <summary>
        /// Overrides the order index with -1, while the night work lump sum component keeps the
        /// base order index.
        /// </summary>
        public override int OrderIndex => -1;
    }
}
