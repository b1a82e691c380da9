/*
 * Defines the foreign-country payment-from-contract component, pairing the given country, currency
 * rate and calculation unit with its localized name and component type. It passes true as the base
 * constructor's flag and does not override OrderIndex.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetAmountsForeignCountryPaymentFromContractComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        public TimesheetAmountsForeignCountryPaymentFromContractComponent(Country country, Interfaces.ITimesheetForeignCurrencyRate rate, TimesheetAmountCalculationUnitType calculationUnit) : base(country, rate, calculationUnit, true) { }

        public override string EventName => Localization.Properties.Resources.TimesheetAmountsForeignCountryPaymentFromContractComponent_EventName;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.ForeignCountryPaymentFromContract;
    }
}
