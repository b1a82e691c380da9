/*
 * Records one vehicle activity interval with its type, card status, source, slot and several
 * boolean markers. It is linked to a vehicle identification and optionally to a driver card.
 * Equals compares all fourteen scalar and foreign-key properties the class declares. The
 * DriverCard and VehicleIdentification navigation objects and inherited members are left out.
 * GetHashCode folds in exactly the same fourteen values, so equal instances share a hash.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleActivityEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleActivityEntity>
    {
        public int VehicleActivityEntityId { get; set; }

        /// <summary>
        /// Only StartTime carries an index; queries that filter on EndTime alone get no index from
        /// this class.
        /// </summary>
        [Index]
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Type { get; set; }
        public int CardStatus { get; set; }
        public int Source { get; set; }
        public int Slot { get; set; }
        public bool FerryTrainCrossing { get; set; }
        public bool Crew { get; set; }
        public bool ManualEntry { get; set; }
        public bool IsModifiedByUser { get; set; }
        public DateTime? EquipmentCurrentDateTime { get; set; }
        /// <summary>
        /// Null when no driver card is linked. Lifted == in Equals then matches only another null.
        /// </summary>
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleActivityEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // EquipmentCurrentDateTime.Equals goes through Nullable<DateTime>, which treats two
            // missing values as equal and a missing value as unequal to any date. DateTime
            // equality compares ticks and ignores Kind.
            return VehicleActivityEntityId == other.VehicleActivityEntityId && StartTime.Equals(other.StartTime) && EndTime.Equals(other.EndTime) && Type == other.Type && CardStatus == other.CardStatus && Source == other.Source && Slot == other.Slot && FerryTrainCrossing == other.FerryTrainCrossing && Crew == other.Crew && ManualEntry == other.ManualEntry && DriverCardEntityId == other.DriverCardEntityId && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId && EquipmentCurrentDateTime.Equals(other.EquipmentCurrentDateTime) && IsModifiedByUser == other.IsModifiedByUser;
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

            return Equals((VehicleActivityEntity) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = VehicleActivityEntityId;
                hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Type;
                hashCode = (hashCode * 397) ^ CardStatus;
                hashCode = (hashCode * 397) ^ Source;
                hashCode = (hashCode * 397) ^ Slot;
                hashCode = (hashCode * 397) ^ FerryTrainCrossing.GetHashCode();
                hashCode = (hashCode * 397) ^ Crew.GetHashCode();
                hashCode = (hashCode * 397) ^ ManualEntry.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverCardEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId;
                // Nullable values without a value hash to 0, so a null DriverCardEntityId or
                // EquipmentCurrentDateTime only shifts the running total by the multiply.
                hashCode = (hashCode * 397) ^ EquipmentCurrentDateTime.GetHashCode();
                hashCode = (hashCode * 397) ^ IsModifiedByUser.GetHashCode();
                return hashCode;
            }
        }
    }
}
