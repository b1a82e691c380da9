/*
 * Stores the accommodation part of a timesheet's foreign-country amounts. It holds an exchange
 * rate, an accommodation count, and a rate and an amount in home currency, each with its own
 * currency key and reference.
 */
namespace ObvoRa.DataAccess.Entities
{
    public class TimesheetAmountsForeignCountryAccomodationPartEntity
    {
        public long TimesheetAmountsForeignCountryAccomodationPartEntityId { get; set; }

        public decimal CountryCurrencyExchangeRate { get; set; }

        public int AccomodationCounter { get; set; }

        public decimal RateInHomeCurrency { get; set; }

        public int RateInHomeCurrencyCurrencyId { get; set; }

        public virtual CurrencyDictionaryEntity RateInHomeCurrencyCurrencyEntity { get; set; }

        public decimal AmountInHomeCurrency { get; set; }

        public int AmountInHomeCurrencyCurrencyId { get; set; }

        public virtual CurrencyDictionaryEntity AmountInHomeCurrencyCurrencyEntity { get; set; }

        /// <summary>
        /// Nullable, unlike the currency keys, so a part may have no country.
        /// </summary>
        public int? CountryId { get; set; }

        public virtual CountryDictionaryEntity CountryEntity { get; set; }

        /// <summary>
        /// Key to the owning foreign-country amounts record, with no matching reference property in
        /// this class.
        /// </summary>
        public long TimesheetForeignCountryAmountsEntityId { get; set; }
    }
}
