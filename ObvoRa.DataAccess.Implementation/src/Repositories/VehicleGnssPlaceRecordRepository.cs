/*
 * Repository for VehicleGnssPlaceRecordEntity, inheriting the default-fields bulk insert within
 * the current transaction and the equal-update check.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleGnssPlaceRecordRepository : EntityWithDefaultFieldsRepository<VehicleGnssPlaceRecordEntity>
    {
        public VehicleGnssPlaceRecordRepository(ITachoContext context) : base(context)
        {
        }
    }
}
