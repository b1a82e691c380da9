/*
 * Repository for ExportRecordEntity, inheriting the default-fields bulk insert and equal-update
 * skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class ExportRecordRepository : EntityWithDefaultFieldsRepository<ExportRecordEntity>
    {
        public ExportRecordRepository(ITachoContext context) : base(context)
        {
        }
    }
}
