/*
 * Stores one country entry from a vehicle unit as a numeric nation code and entry type, with start
 * and end times, optional GNSS data, an optional driver card and the owning vehicle. Equality
 * covers every declared scalar, and the hash uses the key alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A place (country) record read from a vehicle unit.
    /// </summary>
    public class VehiclePlaceEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehiclePlaceEntity>
    {
        public int VehiclePlaceEntityId { get; set; }
        /// <summary>
        /// Both codes are plain ints, and their meanings are not defined in this type.
        /// </summary>
        public int NationCode { get; set; }
        public int EntryType { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime? GnssTimeStamp { get; set; }
        public float? GnssLatitude { get; set; }
        public float? GnssLongitude { get; set; }
        /// <summary>
        /// This flag is part of equality, so a record and its deleted copy are never equal.
        /// </summary>
        public bool IsDeleted { get; set; }
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehiclePlaceEntity other)
        {
            // The optional GNSS fields use lifted comparison: a value missing on both sides
            // matches, but one missing on only one side does not.
            return other != null && VehiclePlaceEntityId == other.VehiclePlaceEntityId && NationCode == other.NationCode && EntryType == other.EntryType && StartTime == other.StartTime && EndTime == other.EndTime && GnssTimeStamp == other.GnssTimeStamp && GnssLatitude == other.GnssLatitude && GnssLongitude == other.GnssLongitude && IsDeleted == other.IsDeleted && DriverCardEntityId == other.DriverCardEntityId && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((VehiclePlaceEntity)obj);
        }

        public override int GetHashCode()
        {
            return VehiclePlaceEntityId.GetHashCode();
        }
    }
}
