/*
 * Repository for DriverCardEntity with the default-fields bulk insert and equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverCardRepository : EntityWithDefaultFieldsRepository<DriverCardEntity>
    {
        public DriverCardRepository(ITachoContext context) : base(context)
        {
        }

    }
}
