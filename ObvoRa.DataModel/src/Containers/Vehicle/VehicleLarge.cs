/*
 * VehicleLarge bundles a Vehicle with lists of its related records: activities, places, card data,
 * calibrations, faults, events, GNSS places and locks. Nothing here creates the lists, so any of
 * them may be null. Identity is delegated entirely to the wrapped Vehicle, and GetId returns that
 * Vehicle object itself as the key.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Interfaces;

using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Containers.Vehicle {
    public class VehicleLarge : IIdentifiable<VehicleLarge, Vehicle> {

        public Vehicle Vehicle {
            get; set;
        }

        public List<VehicleSourceDriverActivity> DriverActivities {
            get; set;
        }

        public List<VehicleSourcePlace> DriverPlaces {
            get; set;
        }

        public List<VehicleSourceCardActivity> DriverCardActivities {
            get; set;
        }

        public List<VehicleSourceOutOfScope> DriverOutOfScopes {
            get; set;
        }

        public List<DriverCardInsertionWithdrawal> DriverCardInsertionWithdrawal {
            get; set;
        }

        public List<VehicleCalibrationData> VehicleCalibrations {
            get; set;
        }

        public List<VehicleFault> Faults {
            get; set;
        }

        public List<VehicleEvent> Events {
            get; set;
        }

        public List<VehicleSourceGnssPlaceRecord> GnssPlaceRecords { get; set; }

        public List<VehicleLock> VehicleLocks { get; set; }

        /// <summary>
        /// False when other is null or this has no Vehicle. When other.Vehicle is null,
        /// Vehicle.EqualsId receives null and returns false.
        /// </summary>
        public bool EqualsId(VehicleLarge other) {
            if(other == null || Vehicle == null) return false;
            return Vehicle.EqualsId(other.Vehicle);
        }

        /// <summary>
        /// The key is the Vehicle itself, so comparing keys uses Vehicle's registration-then-id
        /// equality.
        /// </summary>
        public Vehicle GetId() {
            return Vehicle;
        }

    }
}
