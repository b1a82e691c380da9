/*
 * Repository for TimesheetAdditionalBonusDefaultRatesEntity built directly on the generic
 * Repository, without the default-fields bulk copy or update check.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetAdditionalBonusDefaultRatesRepository : Repository<TimesheetAdditionalBonusDefaultRatesEntity>
    {
        public TimesheetAdditionalBonusDefaultRatesRepository(ITachoContext context) : base(context)
        {
        }
    }
}
