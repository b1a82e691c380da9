/*
 * Repository for VehiclesUsedEntity, relying entirely on the default-fields base for bulk adds and
 * updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehiclesUsedRepository : EntityWithDefaultFieldsRepository<VehiclesUsedEntity>
    {
        public VehiclesUsedRepository(ITachoContext context) : base(context)
        {

        }
    }
}
