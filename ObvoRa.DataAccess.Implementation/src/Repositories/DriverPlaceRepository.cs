/*
 * Repository for DriverPlaceEntity with user-stamped bulk inserts and equal-update skipping.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverPlaceRepository : EntityWithDefaultFieldsRepository<DriverPlaceEntity>
    {
        public DriverPlaceRepository(ITachoContext context) : base(context)
        {
        }
    }
}
