/*
 * Internal repository for CardFileToVehicleIdentificationEntity, where the default-fields base
 * supplies bulk insert within the current transaction and the equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class CardFileToVehicleIdentificationRepository : EntityWithDefaultFieldsRepository<CardFileToVehicleIdentificationEntity>
    {
        public CardFileToVehicleIdentificationRepository(ITachoContext context) : base(context)
        {

        }
    }

}
