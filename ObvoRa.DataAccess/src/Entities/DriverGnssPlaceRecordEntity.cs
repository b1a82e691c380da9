/*
 * Stores one timestamped GNSS position with an odometer reading for a driver card, referenced
 * through DriverCardEntityId, and gives it value equality. Equals compares the key, timestamp,
 * coordinates, odometer and card key. GetHashCode folds the same fields, so equal records hash
 * alike. The DriverCard navigation property and inherited fields are ignored by both.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Represents a GNSS record with odometer value and card's placeholder. Used for countries whole year reporting 
    /// </summary>
    public class DriverGnssPlaceRecordEntity : EntityDefaultFields, IEquatable<DriverGnssPlaceRecordEntity>
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public long DriverGnssPlaceRecordEntityId { get; set; }

        /// <summary>
        ///     Date time record
        /// </summary>
        public DateTime GnssTimeStamp { get; set; }

        /// <summary>
        ///     GNSS latitude
        /// </summary>
        public float GnssLatitude { get; set; }

        /// <summary>
        ///     GNSS longitude
        /// </summary>
        public float GnssLongitude { get; set; }

        /// <summary>
        ///     Odometer value at the time
        /// </summary>
        public int OdometerValue { get; set; }

        /// <summary>
        ///     Foreign key
        /// </summary>
        public int DriverCardEntityId { get; set; }

        /// <summary>
        /// This is the navigation to the card named by DriverCardEntityId, and it takes no part in
        /// equality or the hash.
        /// </summary>
        public virtual DriverCardEntity DriverCard { get; set; }

        /// <inheritdoc />
        public bool Equals(DriverGnssPlaceRecordEntity other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Coordinates are compared exactly with float.Equals, with no tolerance, so positions
            // that differ in the last bit count as different records.
            return DriverGnssPlaceRecordEntityId == other.DriverGnssPlaceRecordEntityId &&
                   GnssTimeStamp.Equals(other.GnssTimeStamp) && GnssLatitude.Equals(other.GnssLatitude) &&
                   GnssLongitude.Equals(other.GnssLongitude) && OdometerValue == other.OdometerValue &&
                   DriverCardEntityId == other.DriverCardEntityId;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null)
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

            return Equals((DriverGnssPlaceRecordEntity)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The long key is reduced to an int by long.GetHashCode. For a small non-negative key
            // such as 42, the start value is 42 itself, and each later field is folded in as hash
            // * 397 ^ fieldHash.
            var hashCode = DriverGnssPlaceRecordEntityId.GetHashCode();
            hashCode = (hashCode * 397) ^ GnssTimeStamp.GetHashCode();
            hashCode = (hashCode * 397) ^ GnssLatitude.GetHashCode();
            hashCode = (hashCode * 397) ^ GnssLongitude.GetHashCode();
            // The int odometer value and the card key are XORed in directly, without calling
            // GetHashCode.
            hashCode = (hashCode * 397) ^ OdometerValue;
            hashCode = (hashCode * 397) ^ DriverCardEntityId;
            return hashCode;
        }
    }
}
