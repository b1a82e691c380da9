/*
 * Exposes DriverAdditionalRatesOptionEntity through the generic Repository base and passes the
 * context straight through, adding nothing.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverAdditionalRateOptionsRepository : Repository<DriverAdditionalRatesOptionEntity>
    {
        public DriverAdditionalRateOptionsRepository(ITachoContext context) : base(context)
        {
        }
    }
}
