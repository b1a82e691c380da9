/*
 * Binds DriverLoadUnloadEntity to EntityWithDefaultFieldsRepository and only passes the context to
 * the base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverLoadUnloadRepository : EntityWithDefaultFieldsRepository<DriverLoadUnloadEntity>
    {
        public DriverLoadUnloadRepository(ITachoContext context) : base(context)
        {
        }
    }
}
