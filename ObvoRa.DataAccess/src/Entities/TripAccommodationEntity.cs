/*
 * Holds one trip accommodation: amount, dates, optional invoice number, exchange rate and table
 * number, city, regular-rest flag, and required country, currency and trip keys. Equality compares
 * the id, these values and the keys, not the Country, Currency or Trip objects, and the hash uses
 * the id alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An accommodation (lump sum or invoice) of a trip.
    /// </summary>
    public class TripAccommodationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TripAccommodationEntity>
    {
        public int TripAccommodationEntityId { get; set; }
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Date and RateDate are required while AccommodationStartDate may be null; nothing here
        /// orders them.
        /// </summary>
        public DateTime? AccommodationStartDate { get; set; }
        public DateTime RateDate { get; set; }
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// ExchangeRate is nullable and separate from ExchangeRateTableNumber, so either can be set
        /// without the other; lifted == makes a null rate equal only to another null rate.
        /// </summary>
        public decimal? ExchangeRate { get; set; }
        public string ExchangeRateTableNumber { get; set; }
        public string CityName { get; set; }
        public bool IsOnRegularRest { get; set; }
        public int CountryId { get; set; }
        public virtual CountryDictionaryEntity Country { get; set; }
        public int CurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity Currency { get; set; }
        public int TripEntityId { get; set; }
        public virtual TripEntity Trip { get; set; }

        public bool Equals(TripAccommodationEntity other)
        {
            return other != null && TripAccommodationEntityId == other.TripAccommodationEntityId && Amount == other.Amount && Date == other.Date && AccommodationStartDate == other.AccommodationStartDate && RateDate == other.RateDate && string.Equals(InvoiceNumber, other.InvoiceNumber) && ExchangeRate == other.ExchangeRate && string.Equals(ExchangeRateTableNumber, other.ExchangeRateTableNumber) && string.Equals(CityName, other.CityName) && IsOnRegularRest == other.IsOnRegularRest && CountryId == other.CountryId && CurrencyId == other.CurrencyId && TripEntityId == other.TripEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TripAccommodationEntity)obj);
        }

        public override int GetHashCode()
        {
            return TripAccommodationEntityId.GetHashCode();
        }
    }
}
