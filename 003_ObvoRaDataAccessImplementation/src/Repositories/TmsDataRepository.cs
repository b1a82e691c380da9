using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Infrastructure;
using ObvoRa.DataAccess.Repositories;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    /// <summary>
    /// Repository for TmsDataEntity. It is internal, so it is visible only inside this assembly.
    /// </summary>
    internal class TmsDataRepository : EntityWithDefaultFieldsRepository<TmsDataEntity>
    {
        public TmsDataRepository(ITachoContext context) : base(context)
        {
        }
    }
}
