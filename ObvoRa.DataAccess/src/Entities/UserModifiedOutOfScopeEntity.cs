/*
 * Persists a time span flagged as out of scope for one driver, with StartTime and EndTime indexed
 * and a user-modification flag. Equality and hashing cover the id, both times, IsModifiedByUser
 * and DriverEntityId, and leave out the Driver navigation property and inherited members.
 * Equals(object) demands the exact same runtime type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class UserModifiedOutOfScopeEntity : EntityDefaultFieldsWithCustomerId, IEquatable<UserModifiedOutOfScopeEntity>
    {
        public int UserModifiedOutOfScopeEntityId { get; set; }

        [Index]
        public DateTime StartTime { get; set; }

        [Index]
        public DateTime EndTime { get; set; }
        public bool IsModifiedByUser { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }

        public bool Equals(UserModifiedOutOfScopeEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return UserModifiedOutOfScopeEntityId == other.UserModifiedOutOfScopeEntityId && StartTime.Equals(other.StartTime) && EndTime.Equals(other.EndTime) && IsModifiedByUser == other.IsModifiedByUser && DriverEntityId == other.DriverEntityId;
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

            // Because this compares GetType(), a runtime subclass such as a generated proxy never
            // equals a plain instance with identical values.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((UserModifiedOutOfScopeEntity) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the int id and folds in each field with multiply-by-397 then XOR.
                // unchecked keeps overflow from throwing.
                var hashCode = UserModifiedOutOfScopeEntityId;
                hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ IsModifiedByUser.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverEntityId;
                return hashCode;
            }
        }
    }
}
