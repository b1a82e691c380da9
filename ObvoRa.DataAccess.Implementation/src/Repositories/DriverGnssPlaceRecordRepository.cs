/*
 * Binds DriverGnssPlaceRecordEntity to EntityWithDefaultFieldsRepository and only passes the
 * context to the base class.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverGnssPlaceRecordRepository : EntityWithDefaultFieldsRepository<DriverGnssPlaceRecordEntity>
    {
        public DriverGnssPlaceRecordRepository(ITachoContext context) : base(context)
        {
        }
    }
}
