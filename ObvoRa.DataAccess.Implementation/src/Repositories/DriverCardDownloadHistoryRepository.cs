/*
 * Repository for DriverCardDownloadHistoryEntity, inheriting the default-fields bulk insert with
 * CreatedBy and ModifiedBy set from the logged user.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverCardDownloadHistoryRepository : EntityWithDefaultFieldsRepository<DriverCardDownloadHistoryEntity>
    {
        public DriverCardDownloadHistoryRepository(ITachoContext context) : base(context)
        {

        }
    }
}
