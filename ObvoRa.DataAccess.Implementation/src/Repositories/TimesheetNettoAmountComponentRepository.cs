/*
 * Exposes TimesheetNettoAmountComponentEntity through the generic Repository base and passes the
 * context straight through, adding nothing.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetNettoAmountComponentRepository : Repository<TimesheetNettoAmountComponentEntity>
    {
        public TimesheetNettoAmountComponentRepository(ITachoContext context) : base(context)
        {

        }
    }
}
