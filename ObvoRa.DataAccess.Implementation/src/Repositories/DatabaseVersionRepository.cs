/*
 * Binds DatabaseVersionEntity to EntityWithDefaultFieldsRepository and only passes the context to
 * the base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DatabaseVersionRepository : EntityWithDefaultFieldsRepository<DatabaseVersionEntity>
    {
        public DatabaseVersionRepository(ITachoContext context) : base(context)
        {

        }
    }
}
