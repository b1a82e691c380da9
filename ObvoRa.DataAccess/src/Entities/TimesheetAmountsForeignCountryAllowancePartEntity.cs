/*
 * Stores the allowance part of a timesheet's foreign-country amounts: a factor split into
 * numerator and denominator, a duration and period ratio, an exchange rate, a rate and amount in
 * home currency, and optional minimal-level values in country currency.
 */
namespace ObvoRa.DataAccess.Entities
{
    public class TimesheetAmountsForeignCountryAllowancePartEntity
    {
        public long TimesheetAmountsForeignCountryAllowancePartEntityId { get; set; }

        public decimal FactorNumeratorPart { get; set; }

        public decimal FactorDenominatorPart { get; set; }

        /// <summary>
        /// A long, like the Duration fields of the other amount entities.
        /// </summary>
        public long AllowanceDuration { get; set; }

        public decimal PeriodRatio { get; set; }

        public decimal CountryCurrencyExchangeRate { get; set; }

        public decimal RateInHomeCurrency { get; set; }

        public int RateInHomeCurrencyCurrencyId { get; set; }

        public virtual CurrencyDictionaryEntity RateInHomeCurrencyCurrencyEntity { get; set; }

        public decimal AmountInHomeCurrency { get; set; }

        public int AmountInHomeCurrencyCurrencyId { get; set; }

        public virtual CurrencyDictionaryEntity AmountInHomeCurrencyCurrencyEntity { get; set; }

        /// <summary>
        /// Nullable along with their currency keys, so a part may carry no minimal-level values.
        /// </summary>
        public decimal? MinimalLevelRateInCountryCurrency { get; set; }

        public int? MinimalLevelRateInCountryCurrencyCurrencyId { get; set; }

        public virtual CurrencyDictionaryEntity MinimalLevelRateInCountryCurrencyCurrencyEntity { get; set; }

        public decimal? MinimalLevelInCountryCurrency { get; set; }

        public int? MinimalLevelInCountryCurrencyCurrencyId { get; set; }

        public virtual CurrencyDictionaryEntity MinimalLevelInCountryCurrencyCurrencyEntity { get; set; }

        /// <summary>
        /// Key to the owning foreign-country amounts record, with no matching reference property in
        /// this class.
        /// </summary>
        public long TimesheetForeignCountryAmountsEntityId { get; set; }
    }
}
