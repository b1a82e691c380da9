/*
 * Repository for UserModifiedOutOfScopeEntity, inheriting the default-fields bulk insert with user
 * stamps and the equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class UserModifiedOutOfScopeRepository : EntityWithDefaultFieldsRepository<UserModifiedOutOfScopeEntity>
    {
        public UserModifiedOutOfScopeRepository(ITachoContext context) : base(context)
        {
        }
    }
}
