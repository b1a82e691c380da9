/*
 * Repository for DriverAttestationEntity, inheriting user-stamped bulk inserts and the
 * equal-update skip from the default-fields base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverAttestationRepository : EntityWithDefaultFieldsRepository<DriverAttestationEntity>
    {
        public DriverAttestationRepository(ITachoContext context) : base(context)
        {
        }
    }
}
