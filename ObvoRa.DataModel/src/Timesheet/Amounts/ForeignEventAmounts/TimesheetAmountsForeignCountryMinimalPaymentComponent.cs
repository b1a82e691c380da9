/*
 * Defines the minimal-payment component for a foreign country, giving its localized name and
 * component type and passing false as the base constructor's flag. Its OrderIndex of -2 is the
 * lowest of the values these components set (-2, -1, 0).
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetAmountsForeignCountryMinimalPaymentComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        public TimesheetAmountsForeignCountryMinimalPaymentComponent(Country country, Interfaces.ITimesheetForeignCurrencyRate rate, TimesheetAmountCalculationUnitType calculationUnit) : base(country, rate, calculationUnit, false) { }

        public override string EventName => Localization.Properties.Resources.TimesheetAmountsForeignCountryMinimalPaymentComponent_EventName;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.ForeignCountryMinimalPayment;

        public override int OrderIndex => -2;
    }
}
