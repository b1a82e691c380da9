/*
 * Binds UserModifiedDriverPlaceEntity to EntityWithDefaultFieldsRepository and only passes the
 * context to the base class.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class UserModifiedDriverPlaceRepository : EntityWithDefaultFieldsRepository<UserModifiedDriverPlaceEntity>
    {
        public UserModifiedDriverPlaceRepository(ITachoContext context) : base(context)
        {
        }
    }
}
