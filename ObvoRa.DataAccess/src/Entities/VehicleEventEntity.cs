/*
 * Stores one vehicle event: a type string, begin and end times, average and maximum speed, a count
 * of similar events, an optional driver card link with the card number kept as text, and the
 * owning vehicle identification. Equals compares the id and the nine other values. GetHashCode
 * mixes the same ten in the same order, so equal events share a hash. Navigation objects and
 * inherited members are ignored.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleEventEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleEventEntity>
    {
        public long VehicleEventEntityId { get; set; }
        public string Type { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public int AverageSpeed { get; set; }
        public int MaxSpeed { get; set; }
        public int SimilarEvents { get; set; }
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        /// <summary>
        /// Compared separately from DriverCardEntityId, so two events with the same card id but
        /// different stored numbers are unequal.
        /// </summary>
        public string DriverCardNumber { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleEventEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Type and DriverCardNumber compare ordinally and case-sensitively, and null matches
            // only null.
            return VehicleEventEntityId == other.VehicleEventEntityId && string.Equals(Type, other.Type) && BeginTime.Equals(other.BeginTime) && EndTime.Equals(other.EndTime) && AverageSpeed == other.AverageSpeed && MaxSpeed == other.MaxSpeed && SimilarEvents == other.SimilarEvents && DriverCardEntityId == other.DriverCardEntityId && string.Equals(DriverCardNumber, other.DriverCardNumber) && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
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

            return Equals((VehicleEventEntity) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The long id is reduced to an int hash before mixing. Collisions between ids are
                // settled by Equals.
                var hashCode = VehicleEventEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ (Type != null ? Type.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ BeginTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ AverageSpeed;
                hashCode = (hashCode * 397) ^ MaxSpeed;
                hashCode = (hashCode * 397) ^ SimilarEvents;
                hashCode = (hashCode * 397) ^ DriverCardEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ (DriverCardNumber != null ? DriverCardNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId;
                return hashCode;
            }
        }
    }
}
