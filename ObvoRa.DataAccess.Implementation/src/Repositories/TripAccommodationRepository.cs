/*
 * Repository for TripAccommodationEntity, inheriting the default-fields bulk insert and
 * equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TripAccommodationRepository : EntityWithDefaultFieldsRepository<TripAccommodationEntity>
    {
        public TripAccommodationRepository(ITachoContext context) : base(context)
        {

        }
    }
}
