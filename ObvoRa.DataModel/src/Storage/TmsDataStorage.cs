using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Tms;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Route records taken from the TMS; a record names a vehicle and up to two drivers.
    /// </summary>
    public class TmsDataStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public TmsDataStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Records of the driver, in either slot, whose loading to unloading period overlaps [from, to],
        /// ordered by loading date.
        /// </summary>
        public ICollection<TmsData> LoadByDriver(int driverId, DateTime @from, DateTime to)
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.TmsDataRepository
                    .IncludeRelation<DriverEntity>(r => r.Driver)
                    .IncludeRelation<DriverEntity>(r => r.Driver2)
                    .IncludeRelation<VehicleEntity>(r => r.Vehicle)
                    .IncludeRelation<List<VehicleIdentificationEntity>>(x => x.Vehicle.VehicleIdentifications)
                    .GetAll()
                    .Where(t => (t.DriverEntityId == driverId || t.Driver2EntityId == driverId) &&
                                (@from <= t.LoadingDate && to >= t.LoadingDate ||
                                 @from <= t.UnloadingDate && to >= t.UnloadingDate ||
                                 @from >= t.LoadingDate && to <= t.UnloadingDate))
                    .OrderBy(t => t.LoadingDate)
                    .ToList()
                    .Select(t => t.ConvertToBusinessObject())
                    .ToList();
            }
        }

        /// <summary>
        /// A null timeLimit deletes every record of the driver, in either slot; a set limit deletes
        /// only records loaded before it. Records without LoadingDate are kept.
        /// </summary>
        public void DeleteOldTmsData(Driver driver, DateTime? timeLimit)
        {
            var driverId = driver.DriverId.Value;
            if (timeLimit.HasValue)
            {
                _unitOfWork.TmsDataRepository.DeleteByExpression(x => (x.DriverEntityId == driverId || x.Driver2EntityId == driverId)
                                                                   && x.LoadingDate.HasValue && x.LoadingDate < timeLimit);
            }
            else
            {
                _unitOfWork.TmsDataRepository.DeleteByExpression(x => x.DriverEntityId == driverId || x.Driver2EntityId == driverId);
            }
        }

        /// <summary>
        /// A null timeLimit deletes every record of the vehicle; a set limit deletes only records
        /// loaded before it. Records without LoadingDate are kept.
        /// </summary>
        public void DeleteOldTmsData(Vehicle vehicle, DateTime? timeLimit)
        {
            var vehicleId = vehicle.VehicleId.Value;
            if (timeLimit.HasValue)
            {
                _unitOfWork.TmsDataRepository.DeleteByExpression(x => x.VehicleEntityId == vehicleId
                                                                   && x.LoadingDate.HasValue && x.LoadingDate < timeLimit);
            }
            else
            {
                _unitOfWork.TmsDataRepository.DeleteByExpression(x => x.VehicleEntityId == vehicleId);
            }
        }
    }
}
