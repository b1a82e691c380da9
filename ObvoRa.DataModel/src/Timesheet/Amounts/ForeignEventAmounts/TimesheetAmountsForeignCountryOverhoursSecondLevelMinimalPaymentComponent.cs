/*
 * Defines the second-level overhours minimal-payment component for a foreign country, with its
 * localized name and component type. Like the other minimal-payment components, it passes false as
 * the base constructor's flag. Its OrderIndex of 0 is the highest of the three set values (-2, -1,
 * 0).
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetAmountsForeignCountryOverhoursSecondLevelMinimalPaymentComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        public TimesheetAmountsForeignCountryOverhoursSecondLevelMinimalPaymentComponent(Country country, Interfaces.ITimesheetForeignCurrencyRate rate, TimesheetAmountCalculationUnitType calculationUnit) : base(country, rate, calculationUnit, false) { }

        public override string EventName => Localization.Properties.Resources.TimesheetAmountsForeignCountryOverhoursSecondLevelMinimalPaymentComponent_EventName;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.ForeignCountryOverhoursSecondLevelMinimalPayment;

        public override int OrderIndex => 0;
    }
}
