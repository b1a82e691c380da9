/*
 * Repository for TripInvoicesEntity, taking its bulk insert and update check from the
 * default-fields base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TripInvoicesRepository : EntityWithDefaultFieldsRepository<TripInvoicesEntity>
    {
        public TripInvoicesRepository(ITachoContext context) : base(context)
        {
        }
    }
}
