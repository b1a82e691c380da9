/*
 * Internal repository for DeviceConfigurationEntity, whose inserts and updates come entirely from
 * the default-fields base class.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class DeviceConfigurationRepository : EntityWithDefaultFieldsRepository<DeviceConfigurationEntity>
    {
        public DeviceConfigurationRepository(ITachoContext context) : base(context)
        {

        }
    }
}
