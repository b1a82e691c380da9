/*
 * Models the foreign-country overhours minimal payment component. It is built on the base with
 * false as the fourth argument and has a resource-based name, the
 * ForeignCountryOverhoursMinimalPayment type and an order index.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.DataModel.Containers.Dictionaries;
    using ObvoRa.DataModel.Timesheet.Interfaces;

    public class TimesheetAmountsForeignCountryOverhoursMinimalPaymentComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Forwards country, rate and unit unchanged; passing false matches the night work minimal
        /// payment component.
        /// </summary>
        public TimesheetAmountsForeignCountryOverhoursMinimalPaymentComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, false)
        {
        }

        public override string EventName
        {
            get
            {
                return Resources.TimesheetAmountsForeignCountryOverhoursMinimalPaymentComponent;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.ForeignCountryOverhoursMinimalPayment;
            }
        }

        /// <summary>
        /// Returns -1, whereas the night work minimal payment component keeps the base order index.
        /// </summary>
        public override int OrderIndex => -1;
    }
}
