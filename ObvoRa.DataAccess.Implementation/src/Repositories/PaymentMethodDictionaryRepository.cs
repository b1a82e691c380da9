/*
 * Internal repository for PaymentMethodDictionaryEntity, inheriting the default-fields bulk insert
 * and equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class PaymentMethodDictionaryRepository : EntityWithDefaultFieldsRepository<PaymentMethodDictionaryEntity>
    {
        public PaymentMethodDictionaryRepository(ITachoContext context) : base(context)
        {

        }
    }

}
