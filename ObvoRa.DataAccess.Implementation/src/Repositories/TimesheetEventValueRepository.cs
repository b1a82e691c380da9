/*
 * Repository for TimesheetEventValueEntity built directly on the generic Repository, with nothing
 * added.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetEventValueRepository : Repository<TimesheetEventValueEntity>
    {
        public TimesheetEventValueRepository(ITachoContext context) : base(context)
        {
        }
    }
}
