/*
 * VehicleLock describes a lock period with the locking company and card, and links it to a vehicle
 * identification. Whether the lock is in force is computed fresh from the clock on every read of
 * IsActive.
 */
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using System;

namespace ObvoRa.DataModel.Containers.Vehicle {
    public class VehicleLock : IRelatedVehicleIdentification {

        public long Id {
            get;
            set;
        }

        public DateTime LockBeginTime {
            get;
            set;
        }

        public DateTime LockEndTime {
            get;
            set;
        }

        /// <summary>
        /// Both bounds go through DateTimeLocalUtcConverter.ConvertToLocalTime before being
        /// compared with DateTime.Now, which is local time. The range is inclusive at both ends,
        /// and the result can change between two reads.
        /// </summary>
        public bool IsActive {
            get {
                var currentTime = DateTime.Now;
                return currentTime >= DateTimeLocalUtcConverter.ConvertToLocalTime(LockBeginTime)
                    && currentTime <= DateTimeLocalUtcConverter.ConvertToLocalTime(LockEndTime);
            }
        }

        public string LockingCompany {
            get;
            set;
        }

        public string LockingCardNumber {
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
        /// Unlike VehicleEvent and VehicleFault, this has no default and the identification id must
        /// be given.
        /// </summary>
        public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber, int vehicleIdentificationId) {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            VehicleIdentificationId = vehicleIdentificationId;
        }
    }
}
