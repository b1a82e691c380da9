/*
 * Holds one invoice row tied to a trip: an amount, a converted amount, an optional exchange rate
 * with its table number, dates, and links by id to a payment method and a currency. Equals and
 * GetHashCode are value-based and cover the same twelve scalar and id fields. The Trip,
 * PaymentMethod and Currency objects take no part, and neither do any fields not declared here.
 * Equals(object) hands off to the typed Equals only when the runtime types match exactly.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class TripInvoicesEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TripInvoicesEntity>
    {
        public int TripInvoicesEntityId { get; set; }
        public DateTime InvoiceDate { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountPLN { get; set; }
        /// <summary>
        /// Nullable rate: the lifted == in Equals treats two nulls as equal, and treats null
        /// against any value as unequal.
        /// </summary>
        public decimal? ExchangeRate { get; set; }
        public string ExchangeRateTableNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string Description { get; set; }
        public DateTime CurrencyDate { get; set; }
        public int PaymentMethodId { get; set; }
        public int TripEntityId { get; set; }
        public int CurrencyId { get; set; }

        public virtual TripEntity Trip { get; set; }
        public virtual PaymentMethodDictionaryEntity PaymentMethod { get; set; }
        public virtual CurrencyDictionaryEntity Currency { get; set; }

        /// <summary>
        /// Compares every declared scalar and id field. Strings go through static string.Equals, so
        /// two null strings match, and the comparison is ordinal and case-sensitive.
        /// </summary>
        public bool Equals(TripInvoicesEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return TripInvoicesEntityId == other.TripInvoicesEntityId &&
                InvoiceDate.Equals(other.InvoiceDate) &&
                Amount == other.Amount &&
                AmountPLN == other.AmountPLN &&
                ExchangeRate == other.ExchangeRate &&
                string.Equals(ExchangeRateTableNumber, other.ExchangeRateTableNumber) &&
                string.Equals(InvoiceNumber, other.InvoiceNumber) &&
                string.Equals(Description, other.Description) &&
                CurrencyDate.Equals(other.CurrencyDate) &&
                PaymentMethodId == other.PaymentMethodId &&
                TripEntityId == other.TripEntityId &&
                CurrencyId == other.CurrencyId;
        }

        /// <summary>
        /// The exact GetType check means an instance of a subclass never equals a
        /// TripInvoicesEntity, even with identical fields. This keeps Equals symmetric in both
        /// directions.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj.GetType() == GetType() && Equals((TripInvoicesEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Seeds with the id, then for each field multiplies by 397 and XORs in that
                // field's hash, so field order matters. Example: id 2 gives 2, then 794 ^ the
                // InvoiceDate hash. unchecked lets the multiply wrap instead of throwing on
                // overflow.
                var hashCode = TripInvoicesEntityId;
                hashCode = (hashCode * 397) ^ InvoiceDate.GetHashCode();
                hashCode = (hashCode * 397) ^ Amount.GetHashCode();
                hashCode = (hashCode * 397) ^ AmountPLN.GetHashCode();
                hashCode = (hashCode * 397) ^ ExchangeRate.GetHashCode();
                // A null string contributes 0, which agrees with Equals treating two nulls as
                // equal.
                hashCode = (hashCode * 397) ^ (ExchangeRateTableNumber != null ? ExchangeRateTableNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (InvoiceNumber != null ? InvoiceNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ CurrencyDate.GetHashCode();
                hashCode = (hashCode * 397) ^ PaymentMethodId;
                hashCode = (hashCode * 397) ^ TripEntityId;
                hashCode = (hashCode * 397) ^ CurrencyId;
                return hashCode;
            }
        }
    }
}
