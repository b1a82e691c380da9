/*
 * Repository for TimesheetConfigurationEntity, whose adds run as one bulk copy with the logged
 * user's login stamped.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetConfigurationRepository : EntityWithDefaultFieldsRepository<TimesheetConfigurationEntity>
    {
        public TimesheetConfigurationRepository(ITachoContext context) : base(context)
        {
        }
    }
}
