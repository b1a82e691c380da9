/*
 * VehicleOdometerValue is a plain record of odometer readings for one midnight, with optional
 * readings at card insertion and withdrawal. It links by nullable id and by number to a driver
 * card and a vehicle identification. It has no logic.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;

using System;
using System.Diagnostics;

namespace ObvoRa.DataModel.Containers.Vehicle {

    [DebuggerDisplay("{MidnightDate}, {CardInsertionDate}, {CardWithdrawalDate}")]
    public class VehicleOdometerValue {

        public long Id {
            get;
            set;
        }

        public DateTime MidnightDate {
            get;
            set;
        }

        public DateTime? CardInsertionDate {
            get;
            set;
        }

        public DateTime? CardWithdrawalDate {
            get;
            set;
        }

        /// <summary>
        /// Always present, while the insertion and withdrawal readings, like their dates, may be
        /// null.
        /// </summary>
        public int OdometerMidnightValue {
            get;
            set;
        }

        public int? OdometerInsertionValue {
            get;
            set;
        }

        public int? OdometerWithdrawalValue {
            get;
            set;
        }

        public int? DriverCardId {
            get;
            set;
        }

        public DriverCardNumber DriverCardNumber {
            get;
            set;
        }

        /// <summary>
        /// Nullable here, whereas the linking classes in this folder use a plain int with 0.
        /// </summary>
        public int? VehicleIdentificationId {
            get;
            set;
        }

        public VehicleRegistrationNumber VehicleRegistrationNumber {
            get;
            set;
        }
    }
}
