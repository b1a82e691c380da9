/*
 * Represents the foreign-country lump sum settlement component. This subclass adds no state and
 * fixes only the resource-based name and the ForeignCountryLumpSumSettlement component type.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.DataModel.Containers.Dictionaries;
    using ObvoRa.DataModel.Timesheet.Interfaces;

    public class TimesheetAmountsForeignCountryLumpSumSettlementComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Hands country, rate and unit to the base unchanged and passes true as the fourth
        /// argument.
        /// </summary>
        public TimesheetAmountsForeignCountryLumpSumSettlementComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryLumpSumSettlementComponent;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.ForeignCountryLumpSumSettlement;
            }
        }
    }
}
