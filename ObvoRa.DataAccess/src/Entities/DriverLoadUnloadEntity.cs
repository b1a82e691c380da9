/*
 * Records one load or unload event for a driver card, with its event time, GNSS fix and odometer
 * reading, and gives it value equality. Equals compares the scalar fields, the card key and also
 * the DriverCard navigation object. GetHashCode folds the same fields, including the card's own
 * hash. Equality therefore depends on whether that navigation property is populated, not only on
 * the stored columns.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Represents a Load/Unload operation entity
    /// </summary>
    public class DriverLoadUnloadEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverLoadUnloadEntity>
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public long DriverLoadUnloadEntityId { get; set; }

        /// <summary>
        ///     Type of the operation 0 - Load, 1 - Unload
        /// </summary>
        public short OperationType { get; set; }

        /// <summary>
        ///     When the operation has occured
        /// </summary>
        public DateTime EventTime { get; set; }

        /// <summary>
        ///     GNSS time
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
        ///     Odometer value
        /// </summary>
        public int OdometerValue { get; set; }

        /// <summary>
        ///     Foreign key
        /// </summary>
        public int DriverCardEntityId { get; set; }

        /// <summary>
        ///     Driver card entity that is owner of the load/unload operation entity
        /// </summary>
        public virtual DriverCardEntity DriverCard { get; set; }

        /// <inheritdoc />
        public bool Equals(DriverLoadUnloadEntity other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The static object.Equals on DriverCard is true when both cards are null and false
            // when only one is loaded; otherwise it defers to DriverCardEntity's own Equals. Two
            // rows with identical columns therefore differ if the card was loaded for only one of
            // them.
            return DriverLoadUnloadEntityId == other.DriverLoadUnloadEntityId && OperationType == other.OperationType &&
                   EventTime.Equals(other.EventTime) && GnssTimeStamp.Equals(other.GnssTimeStamp) &&
                   GnssLatitude.Equals(other.GnssLatitude) && GnssLongitude.Equals(other.GnssLongitude) &&
                   OdometerValue == other.OdometerValue && DriverCardEntityId == other.DriverCardEntityId &&
                   Equals(DriverCard, other.DriverCard) &&
                   DriverLoadUnloadEntityId == other.DriverLoadUnloadEntityId;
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

            // The exact type match keeps an instance of a derived class from equalling this one.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((DriverLoadUnloadEntity)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // unchecked makes the * 397 steps wrap around on overflow, rather than throw
            // OverflowException, even if the project enables checked arithmetic.
            unchecked
            {
                var hashCode = DriverLoadUnloadEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ OperationType.GetHashCode();
                hashCode = (hashCode * 397) ^ EventTime.GetHashCode();
                hashCode = (hashCode * 397) ^ GnssTimeStamp.GetHashCode();
                hashCode = (hashCode * 397) ^ GnssLatitude.GetHashCode();
                hashCode = (hashCode * 397) ^ GnssLongitude.GetHashCode();
                hashCode = (hashCode * 397) ^ OdometerValue;
                hashCode = (hashCode * 397) ^ DriverCardEntityId.GetHashCode();
                // A null card contributes 0, and a loaded card contributes its own GetHashCode.
                // That hash has to agree with the card's Equals for this method to stay consistent
                // with the comparison above.
                hashCode = (hashCode * 397) ^ (DriverCard != null ? DriverCard.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
