/*
 * Stores one vehicle fault with a type string, begin and end times, an optional driver card link
 * plus the card number as text, and the owning vehicle identification. Equality compares the id,
 * Type, both times, DriverCardEntityId, DriverCardNumber and VehicleIdentificationEntityId. The
 * hash mixes exactly those seven values. The navigation objects and inherited members play no
 * part.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleFaultEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleFaultEntity>
    {
        public long VehicleFaultEntityId { get; set; }
        public string Type { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public string DriverCardNumber { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleFaultEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two faults with different ids never compare equal, even when every other value
            // matches, because the id is checked first and && stops there.
            return VehicleFaultEntityId == other.VehicleFaultEntityId && string.Equals(Type, other.Type) && BeginTime.Equals(other.BeginTime) && EndTime.Equals(other.EndTime) && DriverCardEntityId == other.DriverCardEntityId && string.Equals(DriverCardNumber, other.DriverCardNumber) && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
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

            return Equals((VehicleFaultEntity) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap. Null strings add 0, and a null
                // DriverCardEntityId adds 0 as well.
                var hashCode = VehicleFaultEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ (Type != null ? Type.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ BeginTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverCardEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ (DriverCardNumber != null ? DriverCardNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId;
                return hashCode;
            }
        }
    }
}
