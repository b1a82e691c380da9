/*
 * Repository for VehicleLockEntity built directly on the generic Repository, with nothing added.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleLockRepository: Repository<VehicleLockEntity>
    {
        public VehicleLockRepository(ITachoContext context) : base(context)
        {

        }
    }
}
