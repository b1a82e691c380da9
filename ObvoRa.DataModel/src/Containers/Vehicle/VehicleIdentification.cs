/*
 * VehicleIdentification is one dated record of a vehicle's registration and equipment data.
 * Vehicle keeps a list of them and uses the newest as its current registration and country code.
 * VehicleIdentificationNumber normalizes the string it is given when it is constructed.
 */
using ObvoRa.DataModel.Converters.NationalCodes;
using System;

namespace ObvoRa.DataModel.Containers.Vehicle {

    public class VehicleIdentification {

        public int VehicleIdentificationId {
            get;
            set;
        }

        public VehicleRegistrationNumber RegistrationNumber {
            get;
            set;
        }

        public int RegistrationCountryCode {
            get;
            set;
        }

        public string TachographManufacturer {
            get;
            set;
        }

        public string TachographGeneration {
            get;
            set;
        }

        /// <summary>
        /// Vehicle orders identifications by this value first. Null sorts below any date, so an
        /// entry without it is picked only when nothing else beats it.
        /// </summary>
        public DateTime? EquipmentCurrentDateTime {
            get;
            set;
        }

        public DateTime? CalibrationDate {
            get;
            set;
        }

        public DateTime? NextCalibrationDate {
            get;
            set;
        }

        public DateTime? PreviousDownloadDate {
            get;
            set;
        }

        public DateTime? Created {
            get;
            set;
        }
    }

    public class VehicleIdentificationNumber {

        public VehicleIdentificationNumber(string vehicleIdentificationNumber) {
            SetNormalize(vehicleIdentificationNumber);
        }
        public string Value {
            get; set;
        }

        /// <summary>
        /// Trims, then upper-cases with the current culture. Example: " ab12 " becomes "AB12". Null
        /// is kept as null instead of throwing. Assigning Value directly skips this normalization.
        /// </summary>
        public void SetNormalize(string notNormalizedVehicleIdentificationNumber) {
            if(notNormalizedVehicleIdentificationNumber == null) {
                Value = null;
                return;
            }
            Value = notNormalizedVehicleIdentificationNumber.Trim().ToUpper();
        }
    }
}
