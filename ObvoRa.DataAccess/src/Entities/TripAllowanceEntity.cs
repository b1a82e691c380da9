/*
 * Holds one country's allowance limits for a date range and compares them by value. Each rate has
 * its own currency id, so the four rates may be in different currencies; the sanitarity rate and
 * its currency id are both nullable. Equals matches every scalar property declared here, including
 * the key, and skips the navigation objects. The hash uses only the key, which equal objects
 * always share.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Per-diem and accommodation limits for trips to one country, valid from DateFrom to DateTo.
    /// </summary>
    public class TripAllowanceEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TripAllowanceEntity>
    {
        public int TripAllowanceEntityId { get; set; }
        /// <summary>
        /// Both bounds are nullable, and nothing here checks that DateFrom lies before DateTo.
        /// </summary>
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public decimal AllowanceRate { get; set; }
        public decimal? AllowanceAccomodationRate { get; set; }
        public decimal? AllowanceHotelLimitationRate { get; set; }
        public decimal? AllowanceSanitarityRate { get; set; }
        public int CountryId { get; set; }
        public virtual CountryDictionaryEntity Country { get; set; }
        public int AllowanceCurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity AllowanceCurrency { get; set; }
        public int AllowanceAccomodationCurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity AllowanceAccomodationCurrency { get; set; }
        public int AllowanceHotelLimitationCurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity AllowanceHotelLimitationCurrency { get; set; }
        public int? AllowanceSanitarityCurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity AllowanceSanitarityCurrency { get; set; }

        public bool Equals(TripAllowanceEntity other)
        {
            // Nullable rates use lifted equality: two nulls match, but a null and a value do not.
            // Related entities are not compared, only their ids.
            return other != null && TripAllowanceEntityId == other.TripAllowanceEntityId && DateFrom == other.DateFrom && DateTo == other.DateTo && AllowanceRate == other.AllowanceRate && AllowanceAccomodationRate == other.AllowanceAccomodationRate && AllowanceHotelLimitationRate == other.AllowanceHotelLimitationRate && AllowanceSanitarityRate == other.AllowanceSanitarityRate && CountryId == other.CountryId && AllowanceCurrencyId == other.AllowanceCurrencyId && AllowanceAccomodationCurrencyId == other.AllowanceAccomodationCurrencyId && AllowanceHotelLimitationCurrencyId == other.AllowanceHotelLimitationCurrencyId && AllowanceSanitarityCurrencyId == other.AllowanceSanitarityCurrencyId;
        }

        public override bool Equals(object obj)
        {
            // The exact-type test means a derived instance never equals a base one.
            return obj != null && obj.GetType() == GetType() && Equals((TripAllowanceEntity)obj);
        }

        public override int GetHashCode()
        {
            return TripAllowanceEntityId.GetHashCode();
        }
    }
}
