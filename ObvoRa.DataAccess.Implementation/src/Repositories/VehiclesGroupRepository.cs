/*
 * Repository for VehiclesGroupEntity, inheriting the default-fields bulk insert and equal-update
 * skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehiclesGroupRepository : EntityWithDefaultFieldsRepository<VehiclesGroupEntity>
    { 
        public VehiclesGroupRepository(ITachoContext context) : base(context)
        {
        }
    }
}
