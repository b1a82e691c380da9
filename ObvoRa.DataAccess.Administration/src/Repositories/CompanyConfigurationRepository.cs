/*
 * Repository for CompanyConfigurationEntity records; it adds nothing to
 * EntityWithDefaultFieldsRepository and only passes its context on.
 */
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation.Repositories;

namespace ObvoRa.DataAccess.Administration.Repositories
{
    public class CompanyConfigurationRepository : EntityWithDefaultFieldsRepository<CompanyConfigurationEntity>
    {
        public CompanyConfigurationRepository(ITachoContext context) : base(context)
        {
        }
    }
}
