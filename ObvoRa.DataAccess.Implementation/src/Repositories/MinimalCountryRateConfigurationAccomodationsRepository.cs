/*
 * Repository for MinimalCountryRateConfigurationAccomodationEntity on the plain generic
 * Repository, so adds do not use the default-fields bulk copy.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class MinimalCountryRateConfigurationAccomodationsRepository : Repository<MinimalCountryRateConfigurationAccomodationEntity>
    {
        public MinimalCountryRateConfigurationAccomodationsRepository(ITachoContext context) : base(context)
        {
        }
    }
}
