/*
 * Holds a flat, settable record of one vehicle activity and builds it from a
 * VehicleSourceDriverActivity plus a registration number. The reader-side registration type is
 * first wrapped in the container-side type, then one constructor copies the times, type, card
 * number and registration strings.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.TALBEZOFileReader.Implementation.Ddd;

namespace ObvoRa.DataModel.Containers.Vehicle
{
    public class VehicleActivityLightDto
    {
        public bool DriverCardActivityPresent { get; set; }
        public bool VehicleActivityPresent { get; set; }
        public int VehicleActivityEntityId { get; set; }
        public int Type { get; set; }
        public int Slot { get; set; }
        public int Crew { get; set; }
        public bool FerryTrainCrossing { get; set; }
        public bool ManualEntry { get; set; }
        public int? DriverCardEntityId { get; set; }
        public string DriverCardNumber { get; set; }
        public int? CardIssuingNationCode { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public string AliasOfRegistrationNumber { get; set; }
        public string RegistrationNumber { get; set; }
        public DateTime? EquipmentCurrentDateTime { get; set; }
        public string NotNormalizedRegistrationNumber { get; set; }
        public string RelatedDriverName { get; set; }
        public string RelatedDriverSurname { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Source { get; set; }
        public bool IsModifiedByUser { get; set; }
        public int? DriverId { get; set; }

        public VehicleActivityLightDto()
        {
        }

        /// <summary>
        /// Wraps the reader's registration number in the container type and delegates, so both
        /// overloads fill the same properties.
        /// </summary>
        public VehicleActivityLightDto(VehicleSourceDriverActivity activity, TALBEZOFileReader.Implementation.Ddd.VehicleRegistrationNumber vehicleRegistrationNumber) 
			: this(activity, new Containers.Vehicle.VehicleRegistrationNumber(vehicleRegistrationNumber))
		{
		}

		/// <summary>
		/// Sets only the activity and registration fields below; the card, driver, slot, crew and
		/// entity-id properties keep their default values (false, 0 or null).
		/// </summary>
		public VehicleActivityLightDto(VehicleSourceDriverActivity activity, VehicleRegistrationNumber vehicleRegistrationNumber)
		{
		    StartTime = activity.StartTime;
		    EndTime = activity.EndTime;
		    // Only a Type of exactly 4 clears this flag; for example, Type 2 gives true and Type 4
		    // gives false.
		    VehicleActivityPresent = activity.Type != 4;
		    DriverCardNumber = activity.DriverCardNumber;
		    AliasOfRegistrationNumber = vehicleRegistrationNumber.AliasName;
		    RegistrationNumber = vehicleRegistrationNumber.Value;
		    NotNormalizedRegistrationNumber = vehicleRegistrationNumber.NormalizedValue;
		    Type = activity.Type;
		}
	}
}
