/*
 * Repository for TachographChartActivityEntity, whose adds are bulk-copied with CreatedBy and
 * ModifiedBy set from the logged user.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TachographChartActivityRepository : EntityWithDefaultFieldsRepository<TachographChartActivityEntity>
    {
        public TachographChartActivityRepository(ITachoContext context) : base(context)
        {
        }
    }
}
