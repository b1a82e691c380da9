/*
 * Repository for ScannedTachographChartsEntity, inheriting the default-fields bulk insert and the
 * check that skips equal updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class ScannedTachographChartsRepository : EntityWithDefaultFieldsRepository<ScannedTachographChartsEntity>
    {
        public ScannedTachographChartsRepository(ITachoContext context) : base(context)
        {
        }
    }
}
