/*
 * Repository for TimesheetAmountComponentEntity built directly on the generic Repository, with no
 * extra behaviour.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetAmountsComponentRepository : Repository<TimesheetAmountComponentEntity>
    {
        public TimesheetAmountsComponentRepository(ITachoContext context) : base(context)
        {
        }
    }
}
