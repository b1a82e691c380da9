/*
 * Repository for DriverContractSnapshotEntity on the plain generic Repository, so adds bypass the
 * default-fields bulk copy.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverContractsSnapshotRepository : Repository<DriverContractSnapshotEntity>
    {
        public DriverContractsSnapshotRepository(ITachoContext context) : base(context)
        {
        }
    }
}
