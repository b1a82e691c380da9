/*
 * Repository for TimesheetEntity with the default-fields bulk insert and equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetRepository : EntityWithDefaultFieldsRepository<TimesheetEntity> {
        public TimesheetRepository(ITachoContext context) : base(context) {
        } 
    }
}
