/*
 * Binds DriverScheduleEntity to EntityWithDefaultFieldsRepository and only passes the context to
 * the base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverScheduleRepository : EntityWithDefaultFieldsRepository<DriverScheduleEntity>
    {
        public DriverScheduleRepository(ITachoContext context) : base(context)
        {
        }
    }
}
