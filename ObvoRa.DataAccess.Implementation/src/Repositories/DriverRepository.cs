/*
 * Repository for DriverEntity, taking its insert and update behaviour from the default-fields
 * base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverRepository : EntityWithDefaultFieldsRepository<DriverEntity>
    {
        public DriverRepository(ITachoContext context) : base(context)
        {
        }
    }
}
