/*
 * Binds TimesheetLeavesConfigurationItemEntity to EntityWithDefaultFieldsRepository and only
 * passes the context to the base, adding no members.
 */
using ObvoRa.DataAccess.Entities;
using System.Data.Entity;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TimesheetLeavesConfigurationItemRepository : EntityWithDefaultFieldsRepository<TimesheetLeavesConfigurationItemEntity>
    {
        public TimesheetLeavesConfigurationItemRepository(ITachoContext context) : base(context)
        {
        }
    }
}
