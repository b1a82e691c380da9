/*
 * VehicleFault records a typed fault over a time span and links it to a vehicle identification and
 * a driver card. The link ids can change only through the two Set methods, which write number and
 * id together, while Driver is assigned on its own.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Interfaces;
using System;

namespace ObvoRa.DataModel.Containers.Vehicle {

    public class VehicleFault : IRelatedVehicleIdentification, IRelatedDriverCardIdentification {

        public long Id {
            get;
            set;
        }

        public string Type {
            get;
            set;
        }

        public DateTime BeginTime {
            get;
            set;
        }

        public DateTime EndTime {
            get;
            set;
        }

        public VehicleRegistrationNumber VehicleRegistrationNumber {
            get; set;
        }

        public int VehicleIdentificationId {
            get; private set;
        }

        /// <summary>
        /// The identification id defaults to 0 when only the registration number is known.
        /// </summary>
        public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber, int vehicleIdentificationId = 0) {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            VehicleIdentificationId = vehicleIdentificationId;
        }

        public int DriverCardId {
            get; private set;
        }

        public DriverCardNumber DriverCardNumber {
            get; set;
        }

        public Driver.Driver Driver {
            get; set;
        }

        /// <summary>
        /// Unlike the vehicle link, the card id here has no default and must be passed.
        /// </summary>
        public void SetRelatedDriver(DriverCardNumber driverCardNumber, int driverCardId) {
            DriverCardNumber = driverCardNumber;
            DriverCardId = driverCardId;
        }
    }
}
