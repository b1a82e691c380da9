/*
 * Exposes DutyPeriodEntity through the generic Repository base and passes the context straight
 * through.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DutyPeriodRepository : Repository<DutyPeriodEntity>
    {
        public DutyPeriodRepository(ITachoContext context) : base(context)
        {
        }

    }
}
