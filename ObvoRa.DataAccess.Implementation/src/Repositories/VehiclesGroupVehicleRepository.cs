/*
 * Repository for the VehiclesGroupEntityVehicleEntity join rows, inheriting user-stamped bulk
 * inserts and the equal-update check.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehiclesGroupVehicleRepository : EntityWithDefaultFieldsRepository<VehiclesGroupEntityVehicleEntity>
    {
        public VehiclesGroupVehicleRepository(ITachoContext context) : base(context)
        {
        }
    }
}
