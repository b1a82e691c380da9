/*
 * Stores a driver time span with start and end times, an entry type, a nation code and a
 * user-modification flag, tied to a driver by DriverEntityId. Equals and GetHashCode both use the
 * id, both times, EntryType, IsModifiedByUser and DriverEntityId. NationCode, the Driver
 * navigation property and inherited members are ignored by both.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class UserModifiedDriverPlaceEntity : EntityDefaultFieldsWithCustomerId, IEquatable<UserModifiedDriverPlaceEntity>
    {
        public int UserModifiedDriverPlaceEntityId { get; set; }

        /// <summary>
        /// Marks StartTime for a database index in the generated schema, which helps queries that
        /// filter or sort on it.
        /// </summary>
        [Index]
        public DateTime StartTime { get; set; }

        [Index]
        public DateTime EndTime { get; set; }
        public int EntryType { get; set; }
        public bool IsModifiedByUser { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }
        public int NationCode { get; set; }

        public bool Equals(UserModifiedDriverPlaceEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return UserModifiedDriverPlaceEntityId == other.UserModifiedDriverPlaceEntityId && StartTime.Equals(other.StartTime) && EndTime.Equals(other.EndTime) && EntryType == other.EntryType && IsModifiedByUser == other.IsModifiedByUser && DriverEntityId == other.DriverEntityId;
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

            // The cast cannot fail here because the exact-type check above has already passed.
            return Equals((UserModifiedDriverPlaceEntity) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the same six fields that Equals compares, though EntryType comes last
                // here. The order changes the number produced but not the rule that equal
                // instances hash alike.
                var hashCode = UserModifiedDriverPlaceEntityId;
                hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ IsModifiedByUser.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverEntityId;
                hashCode = (hashCode * 397) ^ EntryType;
                return hashCode;
            }
        }
    }
}
