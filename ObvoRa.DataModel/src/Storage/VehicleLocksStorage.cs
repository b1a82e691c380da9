/*
 * Reads and deletes the locks of one vehicle, matching locks by the ids of the vehicle's
 * identifications rather than by a vehicle id.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    public class VehicleLocksStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public VehicleLocksStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public List<VehicleLock> LoadVehicleLocks(Vehicle vehicle)
        {
            // A vehicle with no identification list yields an empty result without querying.
            if (vehicle.VehicleIdentifications == null)
            { return new List<VehicleLock>(); }

            using (_unitOfWork.SetNoTracking())
            {
                var vehicleIdentificationIds = vehicle.VehicleIdentifications
                    .Select(x => x.VehicleIdentificationId)
                    .ToList();

                // IncludeRelation loads each lock's VehicleIdentification with it, and ToList ends
                // the query before conversion to business objects.
                return _unitOfWork.VehicleLocks
                    .IncludeRelation(x => x.VehicleIdentification)
                    .GetAll()
                    .Where(x => vehicleIdentificationIds
                        .Contains(x.VehicleIdentificationEntityId)).ToList()
                    .Select(x => x.ConvertToBusinessObject())
                    .ToList();
            }
        }

        public void DeleteOldLocks(Vehicle vehicle)
        {
            var vehicleIdentificationIds = vehicle.VehicleIdentifications
                .Select(x => x.VehicleIdentificationId)
                .ToList();

            // With no identifications nothing is deleted; otherwise every lock of the listed
            // identifications is removed, with no time condition.
            if (!vehicleIdentificationIds.Any())
            { return; }

            _unitOfWork.VehicleLocks
                .DeleteByExpression(x=> vehicleIdentificationIds.Any(y=>y == x.VehicleIdentificationEntityId));
        }
    }
}
