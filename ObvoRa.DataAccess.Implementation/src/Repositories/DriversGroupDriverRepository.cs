/*
 * Repository for the DriversGroupEntityDriverEntity join rows, inheriting user-stamped bulk
 * inserts and the equal-update check.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriversGroupDriverRepository : EntityWithDefaultFieldsRepository<DriversGroupEntityDriverEntity>
    {
        public DriversGroupDriverRepository(ITachoContext context) : base(context)
        {
        }
    }
}
