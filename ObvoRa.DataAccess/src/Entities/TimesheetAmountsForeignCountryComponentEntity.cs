/*
 * Stores one component of a timesheet's foreign-country amounts: unit and component types, a
 * duration, and a rate value with its precision and currency.
 */
namespace ObvoRa.DataAccess.Entities
{
    public class TimesheetAmountsForeignCountryComponentEntity
    {
        public long TimesheetAmountsForeignCountryComponentEntityId { get; set; }

        public TimesheetAmountCalculationUnitType UnitType { get; set; }

        public TimesheetAmountComponentType ComponentType { get; set; }

        public long Duration { get; set; }

        public decimal RateValue { get; set; }

        public int RatePrecision { get; set; }

        public int RateCurrencyId { get; set; }

        public virtual CurrencyDictionaryEntity RateCurrencyEntity { get; set; }

        /// <summary>
        /// Required key to the owning foreign-country amounts record, with the same name as in the
        /// accommodation and allowance parts.
        /// </summary>
        public long TimesheetForeignCountryAmountsEntityId { get; set; }
    }
}
