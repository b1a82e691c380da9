/*
 * Repository for VehicleOutOfScopeEntity with user-stamped bulk inserts and the skip of equal
 * updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleOutOfScopeRepository : EntityWithDefaultFieldsRepository<VehicleOutOfScopeEntity>
    {
        public VehicleOutOfScopeRepository(ITachoContext context) : base(context)
        {
        }
    }
}
