/*
 * Repository for DriverTachographChartEntity, inheriting the bulk insert that stamps CreatedBy and
 * ModifiedBy from the logged user.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverTachographChartRepository : EntityWithDefaultFieldsRepository<DriverTachographChartEntity>
    {
        public DriverTachographChartRepository(ITachoContext context) : base(context)
        {
        }
    }
}
