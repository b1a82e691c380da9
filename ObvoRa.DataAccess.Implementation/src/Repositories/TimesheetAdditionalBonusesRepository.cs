/*
 * Repository for TimesheetAdditionalBonusEntity on the plain generic Repository, with no added
 * behaviour.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetAdditionalBonusesRepository : Repository<TimesheetAdditionalBonusEntity>
    {
        public TimesheetAdditionalBonusesRepository(ITachoContext context) : base(context)
        {
        }
    }
}
