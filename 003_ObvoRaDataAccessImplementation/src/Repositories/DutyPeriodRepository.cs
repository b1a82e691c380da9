using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Infrastructure;
using ObvoRa.DataAccess.Repositories;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    /// <summary>
    /// Repository for DutyPeriodEntity. It derives from the plain Repository base and adds nothing.
    /// </summary>
    public class DutyPeriodRepository : Repository<DutyPeriodEntity>
    {
        public DutyPeriodRepository(ITachoContext context) : base(context)
        {
        }

    }
}
