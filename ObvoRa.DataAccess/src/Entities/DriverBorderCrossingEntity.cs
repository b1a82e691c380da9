/*
 * Stores one border crossing of a driver card: the entered and left country codes, a satellite
 * timestamp and position, and the odometer reading, with field-wise equality.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A border crossing recorded on a driver card (2nd generation).
    /// </summary>
    public class DriverBorderCrossingEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverBorderCrossingEntity>
    {
        /// <summary>
        /// The key is a long while the card key it points to is an int; GetHashCode folds the long
        /// into 32 bits.
        /// </summary>
        public long DriverBorderCrossingRecordEntityId { get; set; }
        public int CountryEnterCode { get; set; }
        public int CountryLeftCode { get; set; }
        public DateTime GnssTimeStamp { get; set; }
        public float GnssLatitude { get; set; }
        public float GnssLongitude { get; set; }
        public int OdometerValue { get; set; }
        public int DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }

        public bool Equals(DriverBorderCrossingEntity other)
        {
            // Latitude and longitude compare as exact floats, so coordinates that differ in the
            // last bit make two records unequal.
            return other != null && DriverBorderCrossingRecordEntityId == other.DriverBorderCrossingRecordEntityId && CountryEnterCode == other.CountryEnterCode && CountryLeftCode == other.CountryLeftCode && GnssTimeStamp == other.GnssTimeStamp && GnssLatitude == other.GnssLatitude && GnssLongitude == other.GnssLongitude && OdometerValue == other.OdometerValue && DriverCardEntityId == other.DriverCardEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverBorderCrossingEntity)obj);
        }

        public override int GetHashCode()
        {
            return DriverBorderCrossingRecordEntityId.GetHashCode();
        }
    }
}
