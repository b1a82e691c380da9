/*
 * Repository for TimesheetAmountsForeignCountryAccomodationPartEntity on the plain generic
 * Repository, so its adds bypass the default-fields bulk copy.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{

    public class TimesheetAmountsForeignCountryAccomodationPartRepository : Repository<TimesheetAmountsForeignCountryAccomodationPartEntity>
    {
        public TimesheetAmountsForeignCountryAccomodationPartRepository(ITachoContext context) : base(context)
        {
        }
    }
}
