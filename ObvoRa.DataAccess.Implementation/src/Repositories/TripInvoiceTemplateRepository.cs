/*
 * Repository for TripInvoiceTemplateEntity with user-stamped bulk inserts and equal-update
 * skipping.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TripInvoiceTemplateRepository : EntityWithDefaultFieldsRepository<TripInvoiceTemplateEntity>
    {
        public TripInvoiceTemplateRepository(ITachoContext context) : base(context)
        {
        }
    }
}
