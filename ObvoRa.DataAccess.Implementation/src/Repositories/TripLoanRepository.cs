/*
 * Repository for TripLoanEntity, inheriting user-stamped bulk inserts and the equal-update check.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class TripLoanRepository : EntityWithDefaultFieldsRepository<TripLoanEntity>
    {
        public TripLoanRepository(ITachoContext context) : base(context)
        {

        }
    }
}
