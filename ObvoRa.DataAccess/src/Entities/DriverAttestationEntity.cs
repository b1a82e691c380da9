/*
 * Records one attestation issued for a driver: the attested period, its type code, where and when
 * it was created and accepted, the issuer, and driver details copied onto it. Equality covers
 * every scalar column and the driver key but not the Driver navigation. Hashing uses only the id,
 * so objects equal by Equals always share a hash.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An attestation of activities (leave, sickness, other work) issued for a driver.
    /// </summary>
    public class DriverAttestationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverAttestationEntity>
    {
        public int DriverAttestationEntityId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// AcceptedDate and CreatedDate are non-nullable, so an unset value is DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime AcceptedDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public string AcceptedPlace { get; set; }
        public string CreatedPlace { get; set; }
        /// <summary>
        /// Optional activity bounds beside the required StartTime and EndTime; in Equals a null
        /// here and a set value never compare equal.
        /// </summary>
        public DateTime? ActivityStartTime { get; set; }
        public DateTime? ActivityEndTime { get; set; }
        public string Issuer { get; set; }
        public string Position { get; set; }
        public bool UseLastActivity { get; set; }
        public bool EnglishVersion { get; set; }
        public DateTime? Birthday { get; set; }
        public DateTime? WorkStartDate { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }

        public bool Equals(DriverAttestationEntity other)
        {
            // Strings compare ordinally and null-safely, so a null Issuer equals another null but
            // not an empty string.
            return other != null && DriverAttestationEntityId == other.DriverAttestationEntityId && StartTime == other.StartTime && EndTime == other.EndTime && Type == other.Type && AcceptedDate == other.AcceptedDate && CreatedDate == other.CreatedDate && string.Equals(AcceptedPlace, other.AcceptedPlace) && string.Equals(CreatedPlace, other.CreatedPlace) && ActivityStartTime == other.ActivityStartTime && ActivityEndTime == other.ActivityEndTime && string.Equals(Issuer, other.Issuer) && string.Equals(Position, other.Position) && UseLastActivity == other.UseLastActivity && EnglishVersion == other.EnglishVersion && Birthday == other.Birthday && WorkStartDate == other.WorkStartDate && string.Equals(DrivingLicenceNumber, other.DrivingLicenceNumber) && DriverEntityId == other.DriverEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverAttestationEntity)obj);
        }

        public override int GetHashCode()
        {
            return DriverAttestationEntityId.GetHashCode();
        }
    }
}
