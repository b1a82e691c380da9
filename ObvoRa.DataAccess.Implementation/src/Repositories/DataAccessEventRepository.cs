/*
 * Binds DataAccessEventEntity to EntityWithDefaultFieldsRepository and only passes the context to
 * the base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DataAccessEventRepository : EntityWithDefaultFieldsRepository<DataAccessEventEntity>
    {
        public DataAccessEventRepository(ITachoContext context) : base(context)
        {
        }

    }
}
