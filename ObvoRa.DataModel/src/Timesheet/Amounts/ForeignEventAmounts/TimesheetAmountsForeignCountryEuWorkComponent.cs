/*
 * Pairs a country, a foreign-currency rate and a calculation unit with the EU work component type
 * and its localized name. It passes true as the base constructor's flag, as the contract-based
 * components do.
 */
namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetAmountsForeignCountryEuWorkComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        public TimesheetAmountsForeignCountryEuWorkComponent(Containers.Dictionaries.Country country, Interfaces.ITimesheetForeignCurrencyRate rate, DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit) : base(country, rate, calculationUnit, true) { }

        public override string EventName => Localization.Properties.Resources.TimesheetAmountsEuWorkRate;

        public override DataAccess.Entities.TimesheetAmountComponentType AmountComponentType => DataAccess.Entities.TimesheetAmountComponentType.ForeignCountryEuWork;
    }
}
