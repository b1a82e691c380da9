/*
 * Internal repository for ConfigurationEntity, inheriting user-stamped bulk inserts and the
 * equal-update check.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class ConfigurationRepository : EntityWithDefaultFieldsRepository<ConfigurationEntity>
    {
        public ConfigurationRepository(ITachoContext context) : base(context)
        {
        }
    }
}
