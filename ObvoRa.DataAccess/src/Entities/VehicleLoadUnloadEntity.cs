/*
 * Stores one load or unload event from a vehicle unit, with its time, GNSS position and timestamp,
 * odometer reading, an optional driver card and the vehicle it belongs to. Equality covers the key
 * and every declared scalar field, and the hash uses the 64-bit key alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A load or unload operation recorded by a vehicle unit (2nd generation).
    /// </summary>
    public class VehicleLoadUnloadEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleLoadUnloadEntity>
    {
        public long VehicleLoadUnloadEntityId { get; set; }
        /// <summary>
        /// The operation kind is kept as a raw short, and no enum maps its values here.
        /// </summary>
        public short OperationType { get; set; }
        public DateTime EventTime { get; set; }
        public DateTime GnssTimeStamp { get; set; }
        public float GnssLatitude { get; set; }
        public float GnssLongitude { get; set; }
        public int OdometerValue { get; set; }
        /// <summary>
        /// Nullable, so an event may be tied to no driver card.
        /// </summary>
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleLoadUnloadEntity other)
        {
            // Coordinates are compared as exact floats, so any rounding difference makes two
            // records unequal.
            return other != null && VehicleLoadUnloadEntityId == other.VehicleLoadUnloadEntityId && OperationType == other.OperationType && EventTime == other.EventTime && GnssTimeStamp == other.GnssTimeStamp && GnssLatitude == other.GnssLatitude && GnssLongitude == other.GnssLongitude && OdometerValue == other.OdometerValue && DriverCardEntityId == other.DriverCardEntityId && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((VehicleLoadUnloadEntity)obj);
        }

        public override int GetHashCode()
        {
            return VehicleLoadUnloadEntityId.GetHashCode();
        }
    }
}
