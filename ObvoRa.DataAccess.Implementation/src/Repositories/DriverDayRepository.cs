/*
 * Repository for DriverDayEntity with user-stamped bulk inserts and equal-update skipping.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverDayRepository : EntityWithDefaultFieldsRepository<DriverDayEntity>
    {
        public DriverDayRepository(ITachoContext context) : base(context)
        {
        }
    }
}
