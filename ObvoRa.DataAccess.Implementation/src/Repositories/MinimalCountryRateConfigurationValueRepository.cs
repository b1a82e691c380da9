/*
 * Repository for MinimalCountryRateConfigurationValuesEntity rows, inheriting the user-stamped
 * bulk insert and the skip of updates that change nothing.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class MinimalCountryRateConfigurationValueRepository : EntityWithDefaultFieldsRepository<MinimalCountryRateConfigurationValuesEntity>
    {
        public MinimalCountryRateConfigurationValueRepository(ITachoContext context) : base(context)
        {
        }
    }
}
