/*
 * Repository for TimesheetDaySettingsEntity on the plain generic Repository, with no added
 * behaviour.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetDaySettingsRepository : Repository<TimesheetDaySettingsEntity>
    {
        public TimesheetDaySettingsRepository(ITachoContext context) : base(context)
        {
        }
    }
}
