/*
 * Internal repository for TmsDataEntity that only forwards its context to
 * EntityWithDefaultFieldsRepository.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    internal class TmsDataRepository : EntityWithDefaultFieldsRepository<TmsDataEntity>
    {
        public TmsDataRepository(ITachoContext context) : base(context)
        {
        }
    }
}
