/*
 * A driver place read from a vehicle source that also carries the vehicle's registration number
 * and identification id; both have private setters and are set together through
 * SetRelatedVehicleIdentification.
 */
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Containers.Vehicle;
namespace ObvoRa.DataModel.Containers.Driver
{
    public class VehicleSourcePlace : DriverPlace, IRelatedVehicleIdentification
    {
        public VehicleRegistrationNumber VehicleRegistrationNumber { get; private set; }

        public int VehicleIdentificationId { get; private set; }

        public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber, int vehicleIdentificationId)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            VehicleIdentificationId = vehicleIdentificationId;
        }
    }
}
