/*
 * Repository for TimesheetEventEntity built directly on the generic Repository, with nothing
 * added.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetEventRepository : Repository<TimesheetEventEntity>
    {
        public TimesheetEventRepository(ITachoContext context) : base(context)
        {
        }
    }
}
