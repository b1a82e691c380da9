/*
 * Records a driver activity interval tied to a vehicle. It has start and end times, an integer
 * Type, three flags, a required vehicle link and an optional driver link. Only StartTime carries
 * the Index attribute. Equals and GetHashCode cover the same nine scalar and id fields and skip
 * the Driver and Vehicle objects.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleSourceDriverActivityEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleSourceDriverActivityEntity>
    {
        public int VehicleSourceDriverActivityEntityId { get; set; }
        [Index]
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Type { get; set; }
        public bool FerryTrainCrossing { get; set; }
        public bool Crew { get; set; }
        public bool ManualEntry { get; set; }
        /// <summary>
        /// Nullable, so an activity can exist without a driver. Null ids compare equal to each
        /// other and hash to 0.
        /// </summary>
        public int? DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }
        public int VehicleEntityId { get; set; }
        public virtual VehicleEntity Vehicle { get; set; }

        /// <summary>
        /// Returns true only when all nine fields match. Two activities with identical times and
        /// flags but a different VehicleEntityId are unequal.
        /// </summary>
        public bool Equals(VehicleSourceDriverActivityEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return VehicleSourceDriverActivityEntityId == other.VehicleSourceDriverActivityEntityId
                && StartTime.Equals(other.StartTime)
                && EndTime.Equals(other.EndTime)
                && Type == other.Type
                && FerryTrainCrossing == other.FerryTrainCrossing
                && Crew == other.Crew
                && ManualEntry == other.ManualEntry
                && DriverEntityId == other.DriverEntityId
                && VehicleEntityId == other.VehicleEntityId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj.GetType() == GetType() && Equals((VehicleSourceDriverActivityEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: id 4 gives seed 4, then (4 * 397) ^ the StartTime hash = 1588 ^ that
                // hash.
                var hashCode = VehicleSourceDriverActivityEntityId;
                hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Type;
                hashCode = (hashCode * 397) ^ FerryTrainCrossing.GetHashCode();
                hashCode = (hashCode * 397) ^ Crew.GetHashCode();
                hashCode = (hashCode * 397) ^ ManualEntry.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ VehicleEntityId;
                return hashCode;
            }
        }
    }
}
