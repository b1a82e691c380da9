/*
 * Repository for DriverLumpSumRateEntity built directly on the generic Repository, with no extra
 * behaviour.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{

    public class DriverLumpSumRatesRepository : Repository<DriverLumpSumRateEntity>
    {
        public DriverLumpSumRatesRepository(ITachoContext context) : base(context)
        {
        }
    }
}
