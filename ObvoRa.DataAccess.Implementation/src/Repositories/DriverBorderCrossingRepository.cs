/*
 * Binds DriverBorderCrossingEntity to EntityWithDefaultFieldsRepository and only passes the
 * context to the base class.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverBorderCrossingRepository : EntityWithDefaultFieldsRepository<DriverBorderCrossingEntity>
    {
        public DriverBorderCrossingRepository(ITachoContext context) : base(context)
        {
        }
    }
}
