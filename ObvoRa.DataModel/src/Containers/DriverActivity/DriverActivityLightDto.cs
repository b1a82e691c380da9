/*
 * A flat row that joins one activity with its driver, card, vehicle and tachograph chart data.
 * Type, Slot and Source are plain integers, not the enum types DriverActivity uses for these
 * fields. Driver name and surname, card number with its issuing nation code, and both the
 * normalized and the not normalized registration number sit side by side with the activity's own
 * times and flags.
 */
using System;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class DriverActivityLightDto
    {
        public int DriverActivityEntityId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }
        public int Type { get; set; }
        public int Slot { get; set; }
        public int Source { get; set; }
        public bool FerryTrainCrossing { get; set; }
        public bool Crew { get; set; }
        public bool ManualEntry { get; set; }
        public bool Changed { get; set; }
        public bool IsModifiedByUser { get; set; }
        public bool OutOfScopeDriving { get; set; }
        public int UserModifiedActivityId { get; set; }
        public int DriverId { get; set; }
        public int DriverCardEntityId { get; set; }
        public string CardNumber { get; set; }
        public int CardIssuingNationCode { get; set; }
        /// <summary>
        /// Nullable, unlike DriverActivity.VehicleIdentificationId, which is a plain int.
        /// </summary>
        public int? VehicleIdentificationEntityId { get; set; }
        public string RegistrationNumber { get; set; }
        public string NotNormalizedRegistrationNumber { get; set; }
        public string AliasOfRegistrationNumber { get; set; }
        public long? TachographChartEntityId { get; set; }
        public string DriverName { get; set; }
        public string DriverSurname { get; set; }
        public bool DriverCardActivityPresent { get; set; }
        public bool VehicleActivityPresent { get; set; }
    }
}
