/*
 * Records one trip advance: its amount in its own currency, a separate PLN amount, an optional
 * exchange rate with its table number, and the trip it belongs to. Equality is by value over the
 * declared scalar fields, and the hash is taken from the key.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An advance paid to the driver for a trip.
    /// </summary>
    public class TripLoanEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TripLoanEntity>
    {
        public int TripLoanEntityId { get; set; }
        public string Name { get; set; }
        public string LoanNumber { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Stored beside Amount; nothing here derives it from Amount and ExchangeRate.
        /// </summary>
        public decimal AmountPLN { get; set; }
        public decimal? ExchangeRate { get; set; }
        public string ExchangeRateTableNumber { get; set; }
        public DateTime CurrencyDate { get; set; }
        public DateTime LoanDate { get; set; }
        public int CurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity Currency { get; set; }
        public int TripEntityId { get; set; }
        public virtual TripEntity Trip { get; set; }

        public bool Equals(TripLoanEntity other)
        {
            // Includes the TripEntityId foreign key, so the same loan data under another trip is
            // unequal. The Trip and Currency objects are not compared.
            return other != null && TripLoanEntityId == other.TripLoanEntityId && string.Equals(Name, other.Name) && string.Equals(LoanNumber, other.LoanNumber) && Amount == other.Amount && AmountPLN == other.AmountPLN && ExchangeRate == other.ExchangeRate && string.Equals(ExchangeRateTableNumber, other.ExchangeRateTableNumber) && CurrencyDate == other.CurrencyDate && LoanDate == other.LoanDate && CurrencyId == other.CurrencyId && TripEntityId == other.TripEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TripLoanEntity)obj);
        }

        public override int GetHashCode()
        {
            return TripLoanEntityId.GetHashCode();
        }
    }
}
