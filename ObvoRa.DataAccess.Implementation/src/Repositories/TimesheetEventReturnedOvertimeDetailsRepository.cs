/*
 * Repository for TimesheetEventReturnedOvertimeDetailsEntity on the plain generic Repository, so
 * the default-fields bulk insert does not apply.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetEventReturnedOvertimeDetailsRepository: Repository<TimesheetEventReturnedOvertimeDetailsEntity>
    {
        public TimesheetEventReturnedOvertimeDetailsRepository(ITachoContext context) : base(context)
        {
        }
    }
}
