using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Infrastructure;
using ObvoRa.DataAccess.Repositories;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    /// <summary>
    /// Repository for DataAccessEventEntity. All behaviour comes from
    /// EntityWithDefaultFieldsRepository.
    /// </summary>
    public class DataAccessEventRepository : EntityWithDefaultFieldsRepository<DataAccessEventEntity>
    {
        public DataAccessEventRepository(ITachoContext context) : base(context)
        {
        }

    }
}
