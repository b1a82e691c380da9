/*
 * Maps trip invoices between the stored entity and the business object. Toward the entity, each
 * related object (payment method, currency, trip) adds only its Id as a foreign key, and the
 * matching navigation property is set to null. Toward the business object, currency and payment
 * method are converted only when loaded, and the trip is not mapped back. The business Rate
 * corresponds to the entity's ExchangeRate.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Trips;

namespace ObvoRa.DataModel.Extensions
{
    public static class TripInvoicesExtension
    {
        public static TripInvoicesEntity ConvertToEntity(this TripInvoices tripInvoices)
        {

            TripInvoicesEntity tripInvoicesEntity = new TripInvoicesEntity
            {
                TripInvoicesEntityId = tripInvoices.Id,
                Amount = tripInvoices.Amount,
                AmountPLN = tripInvoices.AmountPLN,
                ExchangeRate = tripInvoices.Rate,
                ExchangeRateTableNumber = tripInvoices.ExchangeRateTableNumber,
                InvoiceNumber = tripInvoices.InvoiceNumber,
                CurrencyDate = tripInvoices.CurrencyDate,
                InvoiceDate = tripInvoices.InvoiceDate,
                Description = tripInvoices.Description
            };
            // A missing payment method leaves PaymentMethodId at its default value.
            if (tripInvoices.PaymentMethod != null)
            {
                tripInvoicesEntity.PaymentMethodId = tripInvoices.PaymentMethod.Id;
                tripInvoicesEntity.PaymentMethod = null;
            }
            // As with payment method, only the currency id is kept on the entity.
            if (tripInvoices.Currency != null)
            {
                tripInvoicesEntity.CurrencyId = tripInvoices.Currency.Id;
                tripInvoicesEntity.Currency = null;
            }
            // The invoice is tied to its trip through TripEntityId alone.
            if (tripInvoices.Trip != null)
            {
                tripInvoicesEntity.TripEntityId = tripInvoices.Trip.Id;
                tripInvoicesEntity.Trip = null;
            }
            return tripInvoicesEntity;
        }

        public static TripInvoices ConvertToBusinessObject(this TripInvoicesEntity entity)
        {
            TripInvoices tripInvoices = new TripInvoices
            {
                Id = entity.TripInvoicesEntityId,
                Amount = entity.Amount,
                AmountPLN = entity.AmountPLN,
                Rate = entity.ExchangeRate,
                ExchangeRateTableNumber = entity.ExchangeRateTableNumber,
                CurrencyDate = entity.CurrencyDate,
                InvoiceNumber = entity.InvoiceNumber,
                Description = entity.Description,
                InvoiceDate = entity.InvoiceDate
            };

            // The Currency navigation property may not be loaded, and in that case the business
            // invoice has no currency.
            if (entity.Currency != null)
            {
                tripInvoices.Currency = entity.Currency.ConvertToCurrencyObject();
            }
            // The same rule applies to payment method. Nothing maps the trip back, so the returned
            // invoice has no Trip set.
            if (entity.PaymentMethod != null)
            {
                tripInvoices.PaymentMethod = entity.PaymentMethod.ConvertToPaymentMethodObject();
            }
            return tripInvoices;
        }
    }
}
