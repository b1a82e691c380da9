/*
 * Repository for TimesheetForeignCountryAmountsEntity, inheriting user-stamped bulk inserts in the
 * current transaction and the equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetForeignCountryAmountsRepository : EntityWithDefaultFieldsRepository<TimesheetForeignCountryAmountsEntity>
    {
        public TimesheetForeignCountryAmountsRepository(ITachoContext context) : base(context)
        {
        }
    }

}
