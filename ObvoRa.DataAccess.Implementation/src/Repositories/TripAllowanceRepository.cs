/*
 * Repository for TripAllowanceEntity, whose adds are bulk-copied with the logged user's login
 * stamped.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TripAllowanceRepository: EntityWithDefaultFieldsRepository<TripAllowanceEntity>
    {
        public TripAllowanceRepository(ITachoContext context) : base(context)
        {

        }
    }
}
