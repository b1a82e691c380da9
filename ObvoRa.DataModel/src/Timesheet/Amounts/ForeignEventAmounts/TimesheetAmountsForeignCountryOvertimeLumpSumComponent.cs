/*
 * Describes the foreign-country overtime lump sum component. It sets its localized name and the
 * ForeignCountryOvertimeLumpSum component type and otherwise relies on the base class.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.DataModel.Containers.Dictionaries;
    using ObvoRa.DataModel.Timesheet.Interfaces;

    public class TimesheetAmountsForeignCountryOvertimeLumpSumComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes true as the fourth base argument. The order index is not overridden here, unlike
        /// the overtime 50 and 100 additions, which return -1.
        /// </summary>
        public TimesheetAmountsForeignCountryOvertimeLumpSumComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryOvertimeLumpSumComponent;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.ForeignCountryOvertimeLumpSum;
            }
        }
    }
}
