/*
 * Repository for MinimalCountryRateConfigurationAllowanceEntity, inheriting the default-fields
 * bulk insert with user stamps and the equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class MinimalCountryRateConfigurationAllowanceRepository : EntityWithDefaultFieldsRepository<MinimalCountryRateConfigurationAllowanceEntity>
    {
        public MinimalCountryRateConfigurationAllowanceRepository(ITachoContext context) : base(context)
        {
        }
    }
}
