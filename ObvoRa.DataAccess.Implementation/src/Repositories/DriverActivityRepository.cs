/*
 * Internal repository for DriverActivityEntity, with user-stamped bulk inserts and updates skipped
 * when the entities are equal.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class DriverActivityRepository : EntityWithDefaultFieldsRepository<DriverActivityEntity>
    {
        public DriverActivityRepository(ITachoContext context) : base(context)
        {

        }
    }

}
