/*
 * Repository for MinimalCountryRateConfigurationCountryAdditionEntity, whose adds run as one
 * trigger-firing bulk copy in the context's current transaction.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class MinimalCountryRateConfigurationCountryAdditionRepository : EntityWithDefaultFieldsRepository<MinimalCountryRateConfigurationCountryAdditionEntity>
    {
        public MinimalCountryRateConfigurationCountryAdditionRepository(ITachoContext context) : base(context)
        {
        }
    }
}
