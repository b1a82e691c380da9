/*
 * Repository for ActiveDriversLog entities that takes its behaviour from
 * EntityWithDefaultFieldsRepository over the given context.
 */
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation.Repositories;

namespace ObvoRa.DataAccess.Administration.Repositories
{
    public class ActiveDriversLogRepository : EntityWithDefaultFieldsRepository<ActiveDriversLog>
    {
        public ActiveDriversLogRepository(ITachoContext context) : base(context)
        {
        }
    }
}
