/*
 * A driver-card out-of-scope period read from a vehicle source. It adds the source type and the
 * related vehicle's registration number and identification id.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Containers.Vehicle;


namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class VehicleSourceOutOfScope : RelatedOutOfScope, IRelatedVehicleIdentification
    {
        public SourceType Source { get; set; }

        public VehicleRegistrationNumber VehicleRegistrationNumber { get; private set; }

        public int VehicleIdentificationId { get; private set; }

        /// <summary>
        /// Sets both vehicle fields together, since their setters are private.
        /// </summary>
        public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber,
            int vehicleIdentificationId)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            VehicleIdentificationId = vehicleIdentificationId;
        }
    }
}
