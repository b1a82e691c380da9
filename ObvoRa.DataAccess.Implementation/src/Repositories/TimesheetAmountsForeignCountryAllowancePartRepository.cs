/*
 * Repository for TimesheetAmountsForeignCountryAllowancePartEntity on the plain generic
 * Repository, so its adds bypass the default-fields bulk copy.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{

    public class TimesheetAmountsForeignCountryAllowancePartRepository : Repository<TimesheetAmountsForeignCountryAllowancePartEntity>
    {
        public TimesheetAmountsForeignCountryAllowancePartRepository(ITachoContext context) : base(context)
        {
        }
    }
}
