/*
 * Repository for TimesheetAmountsForeignCountryComponentEntity built directly on the generic
 * Repository, without user stamping on insert.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetAmountsForeignCountryComponentRepository : Repository<TimesheetAmountsForeignCountryComponentEntity>
    {
        public TimesheetAmountsForeignCountryComponentRepository(ITachoContext context) : base(context)
        {
        }
    }
}
