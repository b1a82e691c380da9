/*
 * Internal repository for TripCountriesConfigurationEntity that relies wholly on the
 * default-fields base for inserts and updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class TripCountriesConfigurationRepository : EntityWithDefaultFieldsRepository<TripCountriesConfigurationEntity>
    {
        public TripCountriesConfigurationRepository(ITachoContext context) : base(context)
        {
        }
    }

}
