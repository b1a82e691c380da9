/*
 * Repository for DriverOutOfScopeEntity, inheriting the default-fields bulk insert and
 * equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverOutOfScopeRepository : EntityWithDefaultFieldsRepository<DriverOutOfScopeEntity>
    {
        public DriverOutOfScopeRepository(ITachoContext context) : base(context)
        {
        }
    }
}
