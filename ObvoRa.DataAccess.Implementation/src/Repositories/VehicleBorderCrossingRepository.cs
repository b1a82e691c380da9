/*
 * Binds VehicleBorderCrossingEntity to EntityWithDefaultFieldsRepository and only passes the
 * context to the base class.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleBorderCrossingRepository : EntityWithDefaultFieldsRepository<VehicleBorderCrossingEntity>
    {
        public VehicleBorderCrossingRepository(ITachoContext context) : base(context)
        {
        }
    }
}
