/*
 * Provides the foreign-country duty lump sum component. It keeps the base class's order index and
 * sets only its localized name and the ForeignCountryDutyLumpSum component type.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.DataModel.Containers.Dictionaries;
    using ObvoRa.DataModel.Timesheet.Interfaces;

    public class TimesheetAmountsForeignCountryDutyLumpSumComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes true as the fourth base argument.
        /// </summary>
        public TimesheetAmountsForeignCountryDutyLumpSumComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                // This resource key has no _EventName suffix, unlike the keys of the duty 50 and
                // duty 100 components.
                return Resources.TimesheetAmountsForeignCountryDutyLumpSumComponent;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.ForeignCountryDutyLumpSum;
            }
        }
    }
}
