/*
 * Public repository for AlertToVehicleIdentificationEntity, inheriting the default-fields bulk
 * insert, user stamping and the skip of updates that change nothing.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class AlertToVehicleIdentificationRepository : EntityWithDefaultFieldsRepository<AlertToVehicleIdentificationEntity>
    {
        public AlertToVehicleIdentificationRepository(ITachoContext context) : base(context)
        {

        }
    }

}
