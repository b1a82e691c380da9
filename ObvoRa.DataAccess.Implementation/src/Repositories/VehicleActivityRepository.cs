/*
 * Repository for VehicleActivityEntity, whose adds run as one trigger-firing bulk copy with audit
 * fields stamped.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleActivityRepository : EntityWithDefaultFieldsRepository<VehicleActivityEntity>
    {
        public VehicleActivityRepository(ITachoContext context) : base(context)
        {
        }
    }
}
