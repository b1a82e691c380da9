/*
 * Binds ViolationEntity to EntityWithDefaultFieldsRepository and only passes the context to the
 * base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class ViolationRepository : EntityWithDefaultFieldsRepository<ViolationEntity>
    {
        public ViolationRepository(ITachoContext context) : base(context)
        {
        }
    }
}
