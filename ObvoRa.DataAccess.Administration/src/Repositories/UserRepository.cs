/*
 * UserEntity repository that reuses EntityWithDefaultFieldsRepository unchanged, passing the
 * supplied context to the base.
 */
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation.Repositories;

namespace ObvoRa.DataAccess.Administration.Repositories
{
    public class UserRepository : EntityWithDefaultFieldsRepository<UserEntity>
    {
        public UserRepository(ITachoContext context) : base(context)
        {
        }
    }
}
