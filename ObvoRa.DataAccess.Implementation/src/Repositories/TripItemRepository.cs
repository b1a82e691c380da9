/*
 * Repository for TripItemEntity with the default-fields bulk insert and equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TripItemRepository : EntityWithDefaultFieldsRepository<TripItemEntity>
    {
        public TripItemRepository(ITachoContext context) : base(context)
        {
        }

    }
}
