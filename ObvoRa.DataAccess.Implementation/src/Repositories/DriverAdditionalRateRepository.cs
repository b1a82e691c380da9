/*
 * Repository for DriverAdditionalRateEntity built on the plain generic Repository, not the
 * default-fields base, so the bulk-copy override does not apply.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{

    public class DriverAdditionalRateRepository : Repository<DriverAdditionalRateEntity>
    {
        public DriverAdditionalRateRepository(ITachoContext context) : base(context)
        {
        }
    }
}
