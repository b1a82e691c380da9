/*
 * Holds the amounts for one country within a timesheet part: the period, driver work years,
 * exchange rate, amounts in country and homeland currency, an optional accommodation minimum with
 * its own currency, and three child lists. Equality compares the id, the scalar values and the
 * foreign keys, not the navigation properties or lists, and the hash uses the id alone.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Minimal-wage amounts due for work in one foreign country during a timesheet part.
    /// </summary>
    public class TimesheetForeignCountryAmountsEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TimesheetForeignCountryAmountsEntity>
    {
        public long TimesheetForeignCountryAmountsEntityId { get; set; }
        public DateTime PeriodStartDate { get; set; }
        public DateTime PeriodEndDate { get; set; }
        public int DriverWorkYears { get; set; }
        public decimal CountryCurrencyExchangeRate { get; set; }
        public decimal AmountToPay { get; set; }
        public decimal AmountToPayInHomelandCurrency { get; set; }
        /// <summary>
        /// The accommodation minimum and its currency id are separately nullable; nothing here
        /// requires both to be set together.
        /// </summary>
        public decimal? MinimumLevelRateForAccomodationInCountryCurrency { get; set; }
        public int? MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity MinimumLevelRateForAccomodationInCountryCurrencyCurrencyEntity { get; set; }
        /// <summary>
        /// The country and homeland country keys are required ints, while
        /// CurrencyDictionaryEntityId may be null.
        /// </summary>
        public int CountryDictionaryEntityId { get; set; }
        public virtual CountryDictionaryEntity CountryDictionaryEntity { get; set; }
        public int? CurrencyDictionaryEntityId { get; set; }
        public virtual CurrencyDictionaryEntity CurrencyDictionaryEntity { get; set; }
        public int HomelandCountryEntityId { get; set; }
        public virtual CountryDictionaryEntity HomelandCountryEntity { get; set; }
        public int TimesheetPartEntityId { get; set; }
        /// <summary>
        /// The three child lists are not compared in Equals, so two rows with the same values but
        /// different allowance, accommodation or component parts are equal.
        /// </summary>
        public virtual List<TimesheetAmountsForeignCountryAllowancePartEntity> TimesheetAmountsForeignCountryAllowanceParts { get; set; }
        public virtual List<TimesheetAmountsForeignCountryAccomodationPartEntity> TimesheetAmountsForeignCountryAccomodationParts { get; set; }
        public virtual List<TimesheetAmountsForeignCountryComponentEntity> TimesheetAmountsForeignCountryComponents { get; set; }

        public bool Equals(TimesheetForeignCountryAmountsEntity other)
        {
            // Nullable values use lifted ==, so null equals null but null differs from 0; decimals
            // compare by value, so 2.5m equals 2.50m; DateTime compares ticks and ignores Kind.
            return other != null && TimesheetForeignCountryAmountsEntityId == other.TimesheetForeignCountryAmountsEntityId && PeriodStartDate == other.PeriodStartDate && PeriodEndDate == other.PeriodEndDate && DriverWorkYears == other.DriverWorkYears && CountryCurrencyExchangeRate == other.CountryCurrencyExchangeRate && AmountToPay == other.AmountToPay && AmountToPayInHomelandCurrency == other.AmountToPayInHomelandCurrency && MinimumLevelRateForAccomodationInCountryCurrency == other.MinimumLevelRateForAccomodationInCountryCurrency && MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId == other.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId && CountryDictionaryEntityId == other.CountryDictionaryEntityId && CurrencyDictionaryEntityId == other.CurrencyDictionaryEntityId && HomelandCountryEntityId == other.HomelandCountryEntityId && TimesheetPartEntityId == other.TimesheetPartEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TimesheetForeignCountryAmountsEntity)obj);
        }

        public override int GetHashCode()
        {
            return TimesheetForeignCountryAmountsEntityId.GetHashCode();
        }
    }
}
