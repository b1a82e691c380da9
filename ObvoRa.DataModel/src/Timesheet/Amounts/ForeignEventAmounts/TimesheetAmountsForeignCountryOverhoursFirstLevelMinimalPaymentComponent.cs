/*
 * Defines the first-level overhours minimal-payment component for a foreign country: its localized
 * name, its component type and false as the base constructor's flag. Its OrderIndex of -1 lies
 * between the minimal-payment component's -2 and the second-level component's 0.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetAmountsForeignCountryOverhoursFirstLevelMinimalPaymentComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        public TimesheetAmountsForeignCountryOverhoursFirstLevelMinimalPaymentComponent(Country country, Interfaces.ITimesheetForeignCurrencyRate rate, TimesheetAmountCalculationUnitType calculationUnit) : base(country, rate, calculationUnit, false) { }

        public override string EventName => Localization.Properties.Resources.TimesheetAmountsForeignCountryOverhoursFirstLevelMinimalPaymentComponent_EventName;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.ForeignCountryOverhoursFirstLevelMinimalPayment;

        public override int OrderIndex => -1;
    }
}
