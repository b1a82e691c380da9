/*
 * Stores one place entry with a nation code, entry type, time span, odometer reading and optional
 * satellite fix, tied to a driver card and optionally to a tachograph chart, and compares entries
 * over all those columns and keys.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A place (country) record of a driver card or of a tachograph chart.
    /// </summary>
    public class DriverPlaceEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverPlaceEntity>
    {
        public int DriverPlaceEntityId { get; set; }
        public int NationCode { get; set; }
        public int EntryType { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int OdometerValue { get; set; }
        /// <summary>
        /// The three satellite fields are nullable and compared with lifted ==, so a missing fix
        /// equals another missing fix but never a recorded one.
        /// </summary>
        public DateTime? GnssTimeStamp { get; set; }
        public float? GnssLatitude { get; set; }
        public float? GnssLongitude { get; set; }
        /// <summary>
        /// An ordinary column that takes part in equality; nothing in this class hides deleted
        /// rows.
        /// </summary>
        public bool IsDeleted { get; set; }
        public int DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        /// <summary>
        /// The chart key is a long while the card key is an int.
        /// </summary>
        public long? DriverTachographChartEntityId { get; set; }
        public virtual DriverTachographChartEntity DriverTachographChartEntity { get; set; }

        public bool Equals(DriverPlaceEntity other)
        {
            return other != null && DriverPlaceEntityId == other.DriverPlaceEntityId && NationCode == other.NationCode && EntryType == other.EntryType && StartTime == other.StartTime && EndTime == other.EndTime && OdometerValue == other.OdometerValue && GnssTimeStamp == other.GnssTimeStamp && GnssLatitude == other.GnssLatitude && GnssLongitude == other.GnssLongitude && IsDeleted == other.IsDeleted && DriverCardEntityId == other.DriverCardEntityId && DriverTachographChartEntityId == other.DriverTachographChartEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverPlaceEntity)obj);
        }

        public override int GetHashCode()
        {
            return DriverPlaceEntityId.GetHashCode();
        }
    }
}
