/*
 * Repository for TripPartEntity using the default-fields bulk insert and update check.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TripPartRepository : EntityWithDefaultFieldsRepository<TripPartEntity> {
        public TripPartRepository(ITachoContext context) : base(context) {
        }
    }
}
