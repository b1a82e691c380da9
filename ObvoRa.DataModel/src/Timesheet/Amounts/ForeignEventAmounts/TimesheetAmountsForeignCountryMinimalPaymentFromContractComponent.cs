/*
 * Defines the foreign-country minimal payment taken from the contract. It passes true as the base
 * constructor's flag, unlike the plain minimal-payment component, which passes false. It inherits
 * OrderIndex instead of overriding it.
 */
namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetAmountsForeignCountryMinimalPaymentFromContractComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        public TimesheetAmountsForeignCountryMinimalPaymentFromContractComponent(Containers.Dictionaries.Country country, Interfaces.ITimesheetForeignCurrencyRate rate, DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit) : base(country, rate, calculationUnit, true) { }

        public override string EventName => Localization.Properties.Resources.TimesheetAmountsForeignCountryMinimalPaymentFromContractComponent_EventName;

        public override DataAccess.Entities.TimesheetAmountComponentType AmountComponentType => DataAccess.Entities.TimesheetAmountComponentType.ForeignCountryMinimalPaymentFromContract;
    }
}
