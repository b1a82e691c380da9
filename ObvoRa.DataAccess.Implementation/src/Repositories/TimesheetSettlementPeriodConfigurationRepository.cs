/*
 * Repository for TimesheetSettlementPeriodConfigurationEntity, inheriting the default-fields bulk
 * insert with user stamps and the equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetSettlementPeriodConfigurationRepository : EntityWithDefaultFieldsRepository<TimesheetSettlementPeriodConfigurationEntity>
    {
        public TimesheetSettlementPeriodConfigurationRepository(ITachoContext context) : base(context)
        {
        }
    }
}
