/*
 * Internal repository for RecentEntryEntity with user-stamped bulk inserts and equal-update
 * skipping.
 */
using System.Data.Entity;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class RecentEntryRepository : EntityWithDefaultFieldsRepository<RecentEntryEntity>
    {
        public RecentEntryRepository(ITachoContext context) : base(context)
        {


        }
    }

}
