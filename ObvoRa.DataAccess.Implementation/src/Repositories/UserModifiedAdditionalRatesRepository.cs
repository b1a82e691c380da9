/*
 * Repository for UserModifiedAdditionalRateEntity on the plain generic Repository, so adds bypass
 * the default-fields bulk copy.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class UserModifiedAdditionalRatesRepository : Repository<UserModifiedAdditionalRateEntity>
    {
        public UserModifiedAdditionalRatesRepository(ITachoContext context) : base(context)
        {
        }
    }
}
