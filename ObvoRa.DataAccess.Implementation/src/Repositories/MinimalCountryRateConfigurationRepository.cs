/*
 * Repository for MinimalCountryRateConfigurationEntity, taking its bulk insert and equal-update
 * check from the default-fields base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class MinimalCountryRateConfigurationRepository : EntityWithDefaultFieldsRepository<MinimalCountryRateConfigurationEntity>
    {
        public MinimalCountryRateConfigurationRepository(ITachoContext context) : base(context)
        {
        }
    }
}
