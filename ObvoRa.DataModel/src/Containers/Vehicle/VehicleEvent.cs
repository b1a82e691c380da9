/*
 * VehicleEvent records a typed event over a time span, with average and maximum speed and a count
 * of similar events, and links to both a vehicle identification and a driver card. The link ids
 * have private setters, so they change only through SetRelatedVehicleIdentification and
 * SetRelatedDriver, which set number and id together. The number properties themselves stay
 * publicly settable.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Interfaces;
using System;

namespace ObvoRa.DataModel.Containers.Vehicle {

    public class VehicleEvent : IRelatedVehicleIdentification, IRelatedDriverCardIdentification {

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

        public int AverageSpeed {
            get;
            set;
        }

        public int MaxSpeed {
            get;
            set;
        }

        public int SimilarEvents {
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
        /// The identification id defaults to 0 for callers that know only the registration number.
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

        /// <summary>
        /// Set separately. SetRelatedDriver does not touch it.
        /// </summary>
        public Driver.Driver Driver {
            get; set;
        }

        public void SetRelatedDriver(DriverCardNumber driverCardNumber, int driverCardId) {
            DriverCardNumber = driverCardNumber;
            DriverCardId = driverCardId;
        }
    }
}
