/*
 * Repository for VehicleCalibrationDataEntity, taking its bulk insert and equal-update check from
 * the default-fields base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleCalibrationDataRepository : EntityWithDefaultFieldsRepository<VehicleCalibrationDataEntity>
    {
        public VehicleCalibrationDataRepository(ITachoContext context) : base(context)
        {
        }
    }
}
