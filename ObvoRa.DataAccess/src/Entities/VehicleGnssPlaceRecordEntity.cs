/*
 * Stores one GNSS position sample of a vehicle with a timestamp, latitude, longitude and odometer
 * value. It is linked to a vehicle identification and optionally to a driver card. Equality and
 * hashing use the id, the timestamp, both coordinates, both foreign-key ids and OdometerValue.
 * Navigation objects and inherited members are left out.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Derives from EntityDefaultFields, not from EntityDefaultFieldsWithCustomerId as the other
    /// entities here do.
    /// </summary>
    public class VehicleGnssPlaceRecordEntity : EntityDefaultFields, IEquatable<VehicleGnssPlaceRecordEntity>
    {
        public long VehicleGnssPlaceRecordEntityId { get; set; }
        public DateTime GnssTimeStamp { get; set; }
        public float GnssLatitude { get; set; }
        public float GnssLongitude { get; set; }
        public int OdometerValue { get; set; }
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleGnssPlaceRecordEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Coordinates are compared with float ==, which is false whenever either side is NaN.
            // Two distinct instances holding NaN therefore never compare equal, and only the
            // reference check above makes such an instance equal to itself.
            return VehicleGnssPlaceRecordEntityId == other.VehicleGnssPlaceRecordEntityId && GnssTimeStamp.Equals(other.GnssTimeStamp) && GnssLatitude == other.GnssLatitude && GnssLongitude == other.GnssLongitude && DriverCardEntityId == other.DriverCardEntityId && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId && OdometerValue == other.OdometerValue;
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

            return Equals((VehicleGnssPlaceRecordEntity) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The long id folds to an int first. OdometerValue is XORed in last, after the
                // running value has been multiplied by 397 once more.
                var hashCode = VehicleGnssPlaceRecordEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ GnssTimeStamp.GetHashCode();
                hashCode = (hashCode * 397) ^ GnssLatitude.GetHashCode();
                hashCode = (hashCode * 397) ^ GnssLongitude.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverCardEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId;
                hashCode = (hashCode * 397) ^ OdometerValue;
                return hashCode;
            }
        }
    }
}
