/*
 * Repository for VehicleFaultEntity rows, whose adds are bulk-copied with the logged user's login
 * stamped.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleFaultsRepository : EntityWithDefaultFieldsRepository<VehicleFaultEntity>
    {
        public VehicleFaultsRepository(ITachoContext context) : base(context)
        {

        }
    }
}
