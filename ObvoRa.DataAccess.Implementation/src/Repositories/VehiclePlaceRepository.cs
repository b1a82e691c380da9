/*
 * Repository for VehiclePlaceEntity, taking its bulk insert and update check from the
 * default-fields base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehiclePlaceRepository : EntityWithDefaultFieldsRepository<VehiclePlaceEntity>
    {
        public VehiclePlaceRepository(ITachoContext context) : base(context)
        {
        }
    }
}
