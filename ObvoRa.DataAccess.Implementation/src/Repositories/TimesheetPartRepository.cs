/*
 * Repository for TimesheetPartEntity, taking its bulk insert and update check from the
 * default-fields base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetPartRepository : EntityWithDefaultFieldsRepository<TimesheetPartEntity>
    {
        public TimesheetPartRepository(ITachoContext context) : base(context)
        {
        }
    }
}
