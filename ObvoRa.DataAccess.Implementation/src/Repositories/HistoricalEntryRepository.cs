/*
 * Repository for HistoricalEntryEntity with user-stamped bulk inserts and equal-update skipping.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class HistoricalEntryRepository : EntityWithDefaultFieldsRepository<HistoricalEntryEntity>
    {
        public HistoricalEntryRepository(ITachoContext context) : base(context)
        {
        }
    }
}
