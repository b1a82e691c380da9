/*
 * Holds one vehicle activity record in flat form. It joins the activity's own times and flags with
 * the driver card, vehicle registration and driver name that go with it. Every member has a public
 * setter, so callers fill it field by field. Its only behaviour is Clone, which gives callers a
 * separate copy to change without altering the original.
 */
using System;

namespace ObvoRa.DataModel.Containers.Vehicle
{
    public class VehicleActivityLightDto
    {

        public int VehicleActivityEntityId { get; set; }

        public bool DriverCardActivityPresent { get; set; }

        public bool VehicleActivityPresent { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public int Type { get; set; }

        public int Slot { get; set; }

        public bool FerryTrainCrossing { get; set; }

        public bool Crew { get; set; }

        public bool ManualEntry { get; set; }

        public bool IsModifiedByUser { get; set; }

        public int? DriverCardEntityId { get; set; }

        public string DriverCardNumber { get; set; }

        public int? CardIssuingNationCode { get; set; }

        public int VehicleIdentificationEntityId { get; set; }

        public string RegistrationNumber { get; set; }

        public string NotNormalizedRegistrationNumber { get; set; }

        public string AliasOfRegistrationNumber { get; set; }

        public DateTime? EquipmentCurrentDateTime { get; set; }

        public int DriverId { get; set; }
        
        public string RelatedDriverName { get; set; }

        public string RelatedDriverSurname { get; set; }

        public int Source { get; set; }

        /// <summary>
        /// Builds a new object in an initializer, assigning each listed property from this
        /// instance. Every copied member is a value type, a nullable value type or a string, so the
        /// copy shares nothing a later change to either object could affect. IsModifiedByUser,
        /// CardIssuingNationCode and DriverId are not in the list, so the copy has them at false,
        /// null and 0 whatever the source holds.
        /// </summary>
        public VehicleActivityLightDto Clone()
        {
            return new VehicleActivityLightDto
            {
                StartTime = StartTime,
                EndTime = EndTime,
                Crew = Crew,
                Slot = Slot,
                AliasOfRegistrationNumber = AliasOfRegistrationNumber,
                DriverCardActivityPresent = DriverCardActivityPresent,
                DriverCardEntityId = DriverCardEntityId,
                DriverCardNumber = DriverCardNumber,
                ManualEntry = ManualEntry,
                Type = Type,
                FerryTrainCrossing = FerryTrainCrossing,
                NotNormalizedRegistrationNumber = NotNormalizedRegistrationNumber,
                VehicleActivityEntityId = VehicleActivityEntityId,
                VehicleActivityPresent = VehicleActivityPresent,
                EquipmentCurrentDateTime = EquipmentCurrentDateTime,
                RegistrationNumber = RegistrationNumber,
                RelatedDriverName = RelatedDriverName,
                RelatedDriverSurname = RelatedDriverSurname,
                VehicleIdentificationEntityId = VehicleIdentificationEntityId,
                Source = Source
            };
        }
    }
}
