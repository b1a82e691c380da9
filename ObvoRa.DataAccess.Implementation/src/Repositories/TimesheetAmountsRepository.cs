/*
 * Repository for TimesheetAmountsEntity, inheriting the default-fields bulk insert and
 * equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetAmountsRepository : EntityWithDefaultFieldsRepository<TimesheetAmountsEntity>
    {
        public TimesheetAmountsRepository(ITachoContext context) : base(context)
        {
        }
    }
}
