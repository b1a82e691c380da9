/*
 * Describes a reusable invoice with an amount, description, currency and payment method, and
 * compares templates by value. Unlike the trip entities, it derives from EntityDefaultFields
 * rather than the customer-scoped base.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A predefined invoice the user can add to trips.
    /// </summary>
    public class TripInvoiceTemplateEntity : EntityDefaultFields, IEquatable<TripInvoiceTemplateEntity>
    {
        public int TripInvoiceTemplateEntityId { get; set; }
        public decimal Amount { get; set; }
        public string Description { get; set; }
        public int CurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity Currency { get; set; }
        public int PaymentMethodId { get; set; }
        public virtual PaymentMethodDictionaryEntity PaymentMethod { get; set; }

        public bool Equals(TripInvoiceTemplateEntity other)
        {
            // Compares the key, amount, description and both foreign-key ids; the Currency and
            // PaymentMethod objects are not compared.
            return other != null && TripInvoiceTemplateEntityId == other.TripInvoiceTemplateEntityId && Amount == other.Amount && string.Equals(Description, other.Description) && CurrencyId == other.CurrencyId && PaymentMethodId == other.PaymentMethodId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TripInvoiceTemplateEntity)obj);
        }

        public override int GetHashCode()
        {
            // The hash uses only the key.
            return TripInvoiceTemplateEntityId.GetHashCode();
        }
    }
}
