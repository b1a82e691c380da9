/*
 * Extension methods on IUnitOfWork that find vehicles and their identification rows by
 * registration number or by vehicle id. Several vehicles can carry the same registration number.
 * The registration lookups that go through the vehicle sort by IsActive descending, so with true
 * ordered above false an active vehicle is taken before an inactive one. Lookups that return an id
 * yield 0 from FirstOrDefault when nothing matches, and lookups that return an entity yield null.
 */
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Storage.UnityExtensions
{
    public static class VehicleUnityExtension
    {
        public static VehicleEntity GetVehicleEntityByRegistrationNumber(this IUnitOfWork unitOfWork,
            VehicleRegistrationNumber registrationNumber)
        {
            return unitOfWork.Vehicles.IncludeRelation(i => i.VehicleIdentifications).GetAll()
                .Where(i=> i.VehicleIdentifications.Any(x => x.RegistrationNumber == registrationNumber.Value))
                .OrderByDescending(x => x.IsActive).FirstOrDefault();
        }
        
        public static bool VehicleEntityWithRegistrationNumberExists(this IUnitOfWork unitOfWork, VehicleRegistrationNumber registrationNumber)
        {
            // Resolves the vehicle id first; a 0 here means no identification row has the number,
            // so the vehicle table is not queried.
            var vehicleIdentificationEntityId = GetVehicleEntityIdByRegistrationNumber(unitOfWork, registrationNumber);

            if (vehicleIdentificationEntityId == 0)
            {
                return false;
            }

            return unitOfWork.Vehicles.IncludeRelation(i => i.VehicleIdentifications).GetAll().Any(vehicle => vehicle.VehicleEntityId == vehicleIdentificationEntityId);
        }
        
        public static VehicleEntity GetVehicleEntityById(this IUnitOfWork unitOfWork, int vehicleId)
        {
            return unitOfWork.Vehicles.IncludeRelation(i => i.VehicleIdentifications).GetAll().FirstOrDefault(vehicle => vehicle.VehicleEntityId == vehicleId);
        }
        
        public static int GetVehicleEntityIdByRegistrationNumber(this IUnitOfWork unitOfWork, VehicleRegistrationNumber registrationNumber)
        {
            // Returns the owning vehicle's id, not the identification row's id; an active vehicle
            // is preferred when the number is shared.
            return unitOfWork.VehicleIdentifications.IncludeRelation(i => i.Vehicle)
                .GetAll().Where(i=>i.RegistrationNumber == registrationNumber.Value)
                .OrderByDescending(x => x.Vehicle.IsActive).Select(x => x.VehicleEntityId).FirstOrDefault();
        }
        
        public static int GetVehicleIdentificationEntityId(this IUnitOfWork unitOfWork, VehicleRegistrationNumber registrationNumber)
        {
            // Unlike the vehicle id lookup this has no IsActive ordering, so it returns the first
            // matching identification row as the source yields it.
            return unitOfWork.VehicleIdentifications.GetAll().Where(i => i.RegistrationNumber == registrationNumber.Value).Select(x => x.VehicleIdentificationEntityId).FirstOrDefault();
        }
    }
}
