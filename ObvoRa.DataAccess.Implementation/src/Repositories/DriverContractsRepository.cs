/*
 * Repository for DriverContractEntity rows that relies entirely on the default-fields base for
 * adds and updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverContractsRepository : EntityWithDefaultFieldsRepository<DriverContractEntity>
    {
        public DriverContractsRepository(ITachoContext context) : base(context)
        {
        }
    }
}
