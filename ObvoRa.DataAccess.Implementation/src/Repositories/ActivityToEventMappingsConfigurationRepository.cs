/*
 * Gives ActivityToEventMappingsConfigurationEntity rows the default-fields repository, so bulk
 * adds stamp the logged user and equal updates are skipped.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class ActivityToEventMappingsConfigurationRepository : EntityWithDefaultFieldsRepository<ActivityToEventMappingsConfigurationEntity>
    {
        public ActivityToEventMappingsConfigurationRepository(ITachoContext context) : base(context)
        {

        }
    }
}
