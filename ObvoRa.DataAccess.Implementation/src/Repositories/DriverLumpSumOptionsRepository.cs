/*
 * Repository for DriverLumpSumOptionEntity on the plain generic Repository, without the
 * default-fields bulk insert.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverLumpSumOptionsRepository : Repository<DriverLumpSumOptionEntity>
    {
        public DriverLumpSumOptionsRepository(ITachoContext context) : base(context)
        {
        }
    }
}
