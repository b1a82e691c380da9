/*
 * Repository for VehicleEventEntity rows, inheriting the default-fields bulk insert and the
 * equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleEventsRepository: EntityWithDefaultFieldsRepository<VehicleEventEntity>
    {
        public VehicleEventsRepository(ITachoContext context) : base(context)
        {

        }
    }
}
