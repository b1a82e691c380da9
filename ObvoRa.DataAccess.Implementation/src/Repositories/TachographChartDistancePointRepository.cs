/*
 * Repository for TachographChartDistancePointEntity on the plain generic Repository, so the
 * default-fields bulk insert is not used.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TachographChartDistancePointRepository : Repository<TachographChartDistancePointEntity>
    {
        public TachographChartDistancePointRepository(ITachoContext context) : base(context)
        {
        }
    }
}
