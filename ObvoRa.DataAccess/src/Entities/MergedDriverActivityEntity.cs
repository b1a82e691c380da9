/*
 * Holds one merged driver activity interval: start and end times, activity type, slot, source and
 * a set of flags, tied to a driver card and optionally to a vehicle identification and a
 * tachograph chart. Equality has two modes. The two-argument Equals can skip the driver card key,
 * and GetHashCodeWithoutDriverCard hashes exactly the fields that mode compares, so the two can
 * back a comparer that ignores the card. The standard Equals and GetHashCode include the card key
 * and pair with each other. The entity's own key is compared in neither mode.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;

    public class MergedDriverActivityEntity : EntityDefaultFieldsWithCustomerId, IEquatable<MergedDriverActivityEntity>
    {
        public int MergedDriverActivityEntityId { get; set; }

        /// <summary>
        /// Marks StartTime for a database index, so queries filtering or ordering by activity start
        /// can use it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Index]
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public short Type { get; set; }
        public byte Slot { get; set; }
        public byte Source { get; set; }
        public bool FerryTrainCrossing { get; set; }

        public bool Crew { get; set; }

        public bool ManualEntry { get; set; }
        public bool Changed { get; set; }
        public bool IsModifiedByUser { get; set; }

        public bool OutOfScopeDriving { get; set; }

        public int UserModifiedActivityId { get; set; }

        public long? DriverTachographChartId { get; set; }

        public int DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }

        public int? VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        /// <summary>
        /// With ignoreDriverCard true, only the card key is skipped; every other compared field
        /// must still match. Example: two activities from cards 5 and 7 with identical times, type,
        /// slot, source, flags, vehicle, user-modified id and chart are Equal only when
        /// ignoreDriverCard is true. The reference check runs before the card check, so an instance
        /// equals itself in both modes.
        /// </summary>
        public bool Equals(MergedDriverActivityEntity other, bool ignoreDriverCard)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (!ignoreDriverCard && DriverCardEntityId != other.DriverCardEntityId)
            {
                return false;
            }

            if (!StartTime.Equals(other.StartTime))
            {
                return false;
            }

            if (!EndTime.Equals(other.EndTime))
            {
                return false;
            }

            if (Type != other.Type)
            {
                return false;
            }

            if (Slot != other.Slot)
            {
                return false;
            }

            if (Source != other.Source)
            {
                return false;
            }

            if (FerryTrainCrossing != other.FerryTrainCrossing)
            {
                return false;
            }

            if (Crew != other.Crew)
            {
                return false;
            }

            if (ManualEntry != other.ManualEntry)
            {
                return false;
            }

            if (Changed != other.Changed)
            {
                return false;
            }

            if (IsModifiedByUser != other.IsModifiedByUser)
            {
                return false;
            }

            if (VehicleIdentificationEntityId != other.VehicleIdentificationEntityId)
            {
                return false;
            }

            if (UserModifiedActivityId != other.UserModifiedActivityId)
            {
                return false;
            }

            if (DriverTachographChartId != other.DriverTachographChartId)
            {
                return false;
            }

            if (OutOfScopeDriving != other.OutOfScopeDriving)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Strict mode, including the driver card, which pairs with GetHashCode.
        /// </summary>
        public bool Equals(MergedDriverActivityEntity other)
        {
            return Equals(other, false);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact runtime type match is required before delegating to the strict comparison.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((MergedDriverActivityEntity)obj);
        }

        /// <summary>
        /// Starts from StartTime rather than a key, because no key takes part in this equality. It
        /// folds in every field Equals compares except the card key, so instances that are Equal
        /// with the card ignored get the same value.
        /// </summary>
        public int GetHashCodeWithoutDriverCard()
        {
            unchecked
            {
                var hashCode = StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Type.GetHashCode();
                hashCode = (hashCode * 397) ^ Slot.GetHashCode();
                hashCode = (hashCode * 397) ^ Source.GetHashCode();
                hashCode = (hashCode * 397) ^ FerryTrainCrossing.GetHashCode();
                hashCode = (hashCode * 397) ^ Crew.GetHashCode();
                hashCode = (hashCode * 397) ^ ManualEntry.GetHashCode();
                hashCode = (hashCode * 397) ^ Changed.GetHashCode();
                hashCode = (hashCode * 397) ^ IsModifiedByUser.GetHashCode();
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ UserModifiedActivityId.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverTachographChartId.GetHashCode();
                hashCode = (hashCode * 397) ^ OutOfScopeDriving.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Adds the card key as one final multiply-by-397-and-XOR step on top of the card-free
        /// hash, matching the strict Equals.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = GetHashCodeWithoutDriverCard();
                return (hashCode * 397) ^ DriverCardEntityId;
            }
        }
    }
}
