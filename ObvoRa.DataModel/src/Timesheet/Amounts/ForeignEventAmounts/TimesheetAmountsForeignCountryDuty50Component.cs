/*
 * Describes the foreign-country duty 50 component. It differs from duty 100 only in its resource
 * key and its Duty50 component type.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.Localization.Properties;

    public class TimesheetAmountsForeignCountryDuty50Component : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Like duty 100, passes true as the fourth base argument and forwards the other three
        /// values as given.
        /// </summary>
        public TimesheetAmountsForeignCountryDuty50Component(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryDuty50Component_EventName;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.Duty50;
            }
        }

        /// <summary>
        /// Fixed at -1, the value shared by the duty, overtime addition, night work, overhours
        /// minimal payment and work on holiday components.
        /// </summary>
        public override int OrderIndex => -1;
    }
}
