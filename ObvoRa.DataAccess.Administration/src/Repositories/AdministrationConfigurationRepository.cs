/*
 * Gives access to AdministrationConfigurationEntity rows through the shared default-fields
 * repository base, bound to the context passed in.
 */
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation.Repositories;

namespace ObvoRa.DataAccess.Administration.Repositories
{
  public class AdministrationConfigurationRepository : EntityWithDefaultFieldsRepository<AdministrationConfigurationEntity>
    {
        public AdministrationConfigurationRepository(ITachoContext context) : base(context)
        {
        }
    }
}
