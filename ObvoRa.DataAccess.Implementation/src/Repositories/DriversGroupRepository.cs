/*
 * Repository for DriversGroupEntity that relies on the default-fields base for bulk adds and
 * updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriversGroupRepository : EntityWithDefaultFieldsRepository<DriversGroupEntity>
    {
        public DriversGroupRepository(ITachoContext context) : base(context)
        {
        }
    }
}
