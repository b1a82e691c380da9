/*
 * Internal repository for ActiveDriverLogEntity that only forwards its context to
 * EntityWithDefaultFieldsRepository.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    internal class ActiveDriverLogRepository : EntityWithDefaultFieldsRepository<ActiveDriverLogEntity>
    {
        public ActiveDriverLogRepository(ITachoContext context) : base(context)
        {

        }
    }
}
