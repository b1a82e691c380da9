/*
 * Converts trip invoice templates between model and entity, storing currency and payment method by
 * Id and rebuilding them from loaded navigations.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    public static class TripInvoiceTemplateExtension
    {
        public static TripInvoiceTemplateEntity ConvertToEntity(this TripInvoiceTemplate invoiceTemplate)
        {
            // Currency and PaymentMethod must be non-null here, since their Id is read directly.
            return new TripInvoiceTemplateEntity
            {
                TripInvoiceTemplateEntityId = invoiceTemplate.TripInvoiceTemplateId,
                Amount = invoiceTemplate.Amount,
                Description = invoiceTemplate.Description,
                CurrencyId = invoiceTemplate.Currency.Id,
                PaymentMethodId = invoiceTemplate.PaymentMethod.Id
            };
        }

        public static TripInvoiceTemplate ConvertToBusinessObject(this TripInvoiceTemplateEntity entity)
        {
            var invoiceTemplate = new TripInvoiceTemplate
            {
                TripInvoiceTemplateId = entity.TripInvoiceTemplateEntityId,
                Amount = entity.Amount,
                Description = entity.Description
            };
            // Each lookup is set only when its navigation was loaded; otherwise the property keeps
            // the value TripInvoiceTemplate gives it on construction.
            if (entity.Currency != null)
                invoiceTemplate.Currency = entity.Currency.ConvertToCurrencyObject();
            if (entity.PaymentMethod != null)
                invoiceTemplate.PaymentMethod = entity.PaymentMethod.ConvertToPaymentMethodObject();
            return invoiceTemplate;
        }
    }
}
