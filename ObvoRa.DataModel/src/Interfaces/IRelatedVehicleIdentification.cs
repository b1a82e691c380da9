/*
 * Links an object to a vehicle by registration number and identification id.
 * SetRelatedVehicleIdentification sets both, and the id defaults to zero when it is omitted.
 */
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Interfaces
{
    public interface IRelatedVehicleIdentification
    {
        VehicleRegistrationNumber VehicleRegistrationNumber { get; }
        int VehicleIdentificationId { get; }
        void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber, int vehicleIdentificationId = 0);
    }
}
