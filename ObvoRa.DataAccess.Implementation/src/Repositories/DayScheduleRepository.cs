/*
 * Exposes DayScheduleEntity through the generic Repository base and passes the context straight
 * through.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DayScheduleRepository : Repository<DayScheduleEntity>
    {
        public DayScheduleRepository(ITachoContext context) : base(context)
        {
        }
    }
}
