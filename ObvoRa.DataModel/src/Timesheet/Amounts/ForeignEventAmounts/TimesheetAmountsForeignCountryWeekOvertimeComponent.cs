/*
 * Defines the foreign-country week overtime component. It passes false to the base, takes its name
 * from resources, reports the WeekOvertime type and sets order index 0.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.Localization.Properties;

    public class TimesheetAmountsForeignCountryWeekOvertimeComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        public TimesheetAmountsForeignCountryWeekOvertimeComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, false)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryWeekOvertimeComponent; 
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.WeekOvertime;
            }
        }

        /// <summary>
        /// This is the only component here with order index 0. The overtime additions, duty, night
        /// work, overhours minimal payment and work on holiday components return -1, and the rest
        /// keep the base value.
        /// </summary>
        public override int OrderIndex => 0;
    }
}
