/*
 * A card file that can be tied to a vehicle identification; the registration number and its id are
 * set only together through SetRelatedVehicleIdentification and keep their defaults until it is
 * called.
 */
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class VehicleCardFile : CardFile, IRelatedVehicleIdentification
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
