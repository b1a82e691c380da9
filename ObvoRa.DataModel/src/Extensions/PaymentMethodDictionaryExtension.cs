/*
 * Converts payment methods between the dictionary entity and the model by copying only the ID and
 * the name each way; unlike the country and currency conversions, no notification switching is
 * done.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    public static class PaymentMethodDictionaryExtension
    {
        public static PaymentMethodDictionaryEntity ConvertToEntity(this PaymentMethod paymentMethod)
        {
            return new PaymentMethodDictionaryEntity
            {
                PaymentMethodDictionaryEntityId = paymentMethod.Id,
                Name = paymentMethod.Name
            };
        }

        public static PaymentMethod ConvertToPaymentMethodObject(this PaymentMethodDictionaryEntity entity)
        {
            return new PaymentMethod
            {
                Id = entity.PaymentMethodDictionaryEntityId,
                Name = entity.Name
            };
        }
    }
}
