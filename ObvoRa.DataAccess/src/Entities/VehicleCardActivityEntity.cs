/*
 * Records one activity interval for a card slot in a vehicle: an activity code, the slot, start
 * and end times, an optional driver card id and the owning vehicle identification id. Equals and
 * GetHashCode both use the id, Activity, Slot, both times and the two foreign-key ids. The
 * navigation objects and inherited members are not consulted.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleCardActivityEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleCardActivityEntity>
    {
        public int VehicleCardActivityEntityId { get; set; }
        public int Activity { get; set; }
        public int Slot { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Null when no driver card is linked. Lifted == in Equals counts two nulls as a match, and
        /// Nullable&lt;int&gt;.GetHashCode gives 0 for null.
        /// </summary>
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleCardActivityEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Conditions short-circuit left to right, so a differing id returns false before any
            // other field is read.
            return VehicleCardActivityEntityId == other.VehicleCardActivityEntityId && Activity == other.Activity && Slot == other.Slot && StartTime.Equals(other.StartTime) && EndTime.Equals(other.EndTime) && DriverCardEntityId == other.DriverCardEntityId && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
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

            return Equals((VehicleCardActivityEntity) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step computes (hash * 397) ^ next. For example, id 1 and Activity 0 give
                // 397, then Slot 1 gives (397*397)^1 = 157609^1 = 157608.
                var hashCode = VehicleCardActivityEntityId;
                hashCode = (hashCode * 397) ^ Activity;
                hashCode = (hashCode * 397) ^ Slot;
                hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverCardEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId;
                return hashCode;
            }
        }
    }
}
