/*
 * A driver card activity read from a vehicle source. It adds the card slot number and the related
 * vehicle's registration number and identification id.
 */
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class VehicleSourceCardActivity : DriverCardActivity, IRelatedVehicleIdentification
    {
        public DriverCardInsertionWithdrawal.SlotNumber  CardSlotNumber { get; set; }
        
        public VehicleRegistrationNumber VehicleRegistrationNumber { get; private set; }

        public int VehicleIdentificationId { get; private set; }

        /// <summary>
        /// Sets both vehicle fields in one call; they cannot be set separately from outside the
        /// class.
        /// </summary>
        public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber, int vehicleIdentificationId)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            VehicleIdentificationId = vehicleIdentificationId;
        }
    }
}
