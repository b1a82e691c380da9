/*
 * Repository for TimesheetSettlementPeriodConfigurationItemEntity, whose adds are bulk-copied with
 * insert triggers fired and CreatedBy and ModifiedBy set from the logged user.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetSettlementPeriodConfigurationItemRepository : EntityWithDefaultFieldsRepository<TimesheetSettlementPeriodConfigurationItemEntity>
    {
        public TimesheetSettlementPeriodConfigurationItemRepository(ITachoContext context) : base(context)
        {
        }
    }
}
