/*
 * Provides a foreign-country component that reports the ForeignCountryNightWorkMinimalPayment type
 * under a resource key identical to its class name. It keeps the base order index.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.DataModel.Containers.Dictionaries;
    using ObvoRa.DataModel.Timesheet.Interfaces;

    public class TimesheetAmountsForeignCountryNightWorkmMinimalPaymentComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes false as the fourth base argument, whereas the night work and night work lump sum
        /// components pass true.
        /// </summary>
        public TimesheetAmountsForeignCountryNightWorkmMinimalPaymentComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, false)
        {
        }

        public override string EventName
        {
            get
            {
                // The resource key matches the class name exactly, while the component type member
                // uses a different spelling, so a text search for one will not find the other.
                return Resources.TimesheetAmountsForeignCountryNightWorkmMinimalPaymentComponent;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.ForeignCountryNightWorkMinimalPayment;
            }
        }
    }
}
