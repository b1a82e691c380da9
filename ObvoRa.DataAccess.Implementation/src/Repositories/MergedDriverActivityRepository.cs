/*
 * Binds MergedDriverActivityEntity to EntityWithDefaultFieldsRepository and only passes the
 * context to the base, adding nothing.
 */
using ObvoRa.DataAccess.Entities;
using System.Data.Entity;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class MergedDriverActivityRepository : EntityWithDefaultFieldsRepository<MergedDriverActivityEntity>
    {
        public MergedDriverActivityRepository(ITachoContext context) : base(context)
        {
        }
    }
}
