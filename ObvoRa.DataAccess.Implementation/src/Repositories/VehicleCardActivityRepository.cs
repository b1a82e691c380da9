/*
 * Repository for VehicleCardActivityEntity with user-stamped bulk inserts and equal-update
 * skipping.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleCardActivityRepository : EntityWithDefaultFieldsRepository<VehicleCardActivityEntity>
    {
        public VehicleCardActivityRepository(ITachoContext context) : base(context) {
        }
    }
}
