/*
 * Holds an odometer record for a vehicle identification, keyed by a midnight date with the reading
 * at midnight. It can also hold card insertion and withdrawal times, their readings, and the
 * driver card involved. Equals and GetHashCode use the same nine scalar and id fields, leaving out
 * the DriverCard and VehicleIdentification objects.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleOdometerEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleOdometerEntity>
    {
        /// <summary>
        /// A long key, unlike the int keys of the card and vehicle-identification records it links
        /// to.
        /// </summary>
        public long VehicleOdometerEntityId { get; set; }
        public DateTime MidnightDate { get; set; }
        public DateTime? CardInsertionDate { get; set; }
        public DateTime? CardWithdrawalDate { get; set; }
        public int OdometerMidnightValue { get; set; }
        /// <summary>
        /// Optional readings: a null reading and a reading of 0 both hash to 0. Equals still keeps
        /// them apart, since the lifted == only matches null with null.
        /// </summary>
        public int? OdometerInsertionValue { get; set; }
        public int? OdometerWithdrawalValue { get; set; }
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleOdometerEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return VehicleOdometerEntityId == other.VehicleOdometerEntityId && MidnightDate.Equals(other.MidnightDate) &&
                   CardInsertionDate.Equals(other.CardInsertionDate) &&
                   CardWithdrawalDate.Equals(other.CardWithdrawalDate) &&
                   OdometerMidnightValue == other.OdometerMidnightValue &&
                   OdometerInsertionValue == other.OdometerInsertionValue &&
                   OdometerWithdrawalValue == other.OdometerWithdrawalValue &&
                   DriverCardEntityId == other.DriverCardEntityId &&
                   VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj.GetType() == GetType() && Equals((VehicleOdometerEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // long.GetHashCode folds the 64-bit key into an int before the 397
                // multiply-and-XOR steps. unchecked lets those multiplies wrap on overflow.
                var hashCode = VehicleOdometerEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ MidnightDate.GetHashCode();
                hashCode = (hashCode * 397) ^ CardInsertionDate.GetHashCode();
                hashCode = (hashCode * 397) ^ CardWithdrawalDate.GetHashCode();
                hashCode = (hashCode * 397) ^ OdometerMidnightValue;
                hashCode = (hashCode * 397) ^ OdometerInsertionValue.GetHashCode();
                hashCode = (hashCode * 397) ^ OdometerWithdrawalValue.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverCardEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId;
                return hashCode;
            }
        }
    }
}
