/*
 * Stores one border crossing of a vehicle: the country codes entered and left, a GNSS timestamp
 * with latitude and longitude, and the odometer reading. It is linked to a vehicle identification
 * and optionally to a driver card. Unlike the other entities here, equality and hashing also take
 * in the DriverCard and VehicleIdentification navigation objects. The results therefore depend on
 * whether those objects are loaded and on their own Equals and GetHashCode.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleBorderCrossingEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleBorderCrossingEntity>
    {
        public long VehicleBorderCrossingRecordEntityId { get; set; }
        public int CountryEnterCode { get; set; }
        public int CountryLeftCode { get; set; }
        public DateTime GnssTimeStamp { get; set; }
        public float GnssLatitude { get; set; }
        public float GnssLongitude { get; set; }
        public int OdometerValue { get; set; }
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleBorderCrossingEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The static object.Equals(a, b) returns true for the same reference or two nulls,
            // false if only one side is null, and otherwise calls a.Equals(b). float.Equals treats
            // NaN as equal to NaN, unlike ==.
            return VehicleBorderCrossingRecordEntityId == other.VehicleBorderCrossingRecordEntityId && CountryEnterCode == other.CountryEnterCode && CountryLeftCode == other.CountryLeftCode && GnssTimeStamp.Equals(other.GnssTimeStamp) && GnssLatitude.Equals(other.GnssLatitude) && GnssLongitude.Equals(other.GnssLongitude) && OdometerValue == other.OdometerValue && DriverCardEntityId == other.DriverCardEntityId && Equals(DriverCard, other.DriverCard) && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId && Equals(VehicleIdentification, other.VehicleIdentification);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((VehicleBorderCrossingEntity) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The 64-bit id is reduced to an int hash first, so distinct ids can start from
                // the same value; Equals still tells them apart.
                var hashCode = VehicleBorderCrossingRecordEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ CountryEnterCode;
                hashCode = (hashCode * 397) ^ CountryLeftCode;
                hashCode = (hashCode * 397) ^ GnssTimeStamp.GetHashCode();
                hashCode = (hashCode * 397) ^ GnssLatitude.GetHashCode();
                hashCode = (hashCode * 397) ^ GnssLongitude.GetHashCode();
                hashCode = (hashCode * 397) ^ OdometerValue;
                hashCode = (hashCode * 397) ^ DriverCardEntityId.GetHashCode();
                // A null navigation object contributes 0, which matches object.Equals treating two
                // nulls as equal.
                hashCode = (hashCode * 397) ^ (DriverCard != null ? DriverCard.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId;
                hashCode = (hashCode * 397) ^ (VehicleIdentification != null ? VehicleIdentification.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
