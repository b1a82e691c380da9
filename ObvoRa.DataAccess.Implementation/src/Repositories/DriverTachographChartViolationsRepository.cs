/*
 * Repository for DriverTachographChartViolationsEntity, with the default-fields bulk insert inside
 * the current transaction and the skip of equal updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverTachographChartViolationsRepository : EntityWithDefaultFieldsRepository<DriverTachographChartViolationsEntity>
    {
        public DriverTachographChartViolationsRepository(ITachoContext context) : base(context)
        {
        }
    }
}
