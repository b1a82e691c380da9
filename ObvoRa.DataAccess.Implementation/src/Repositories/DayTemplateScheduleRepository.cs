/*
 * Exposes DayTemplateScheduleEntity through the generic Repository base and passes the context
 * straight through.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DayTemplateScheduleRepository : Repository<DayTemplateScheduleEntity>
    {
        public DayTemplateScheduleRepository(ITachoContext context) : base(context)
        {
        }
    }
}
