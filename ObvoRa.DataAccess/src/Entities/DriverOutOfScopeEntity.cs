/*
 * Stores one out-of-scope time span of a driver card and compares spans by key, bounds and card
 * id.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An out-of-scope period read from a driver card.
    /// </summary>
    public class DriverOutOfScopeEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverOutOfScopeEntity>
    {
        public int DriverOutOfScopeEntityId { get; set; }
        /// <summary>
        /// This class does not check that StartTime precedes EndTime.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }

        public bool Equals(DriverOutOfScopeEntity other)
        {
            return other != null && DriverOutOfScopeEntityId == other.DriverOutOfScopeEntityId && StartTime == other.StartTime && EndTime == other.EndTime && DriverCardEntityId == other.DriverCardEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverOutOfScopeEntity)obj);
        }

        public override int GetHashCode()
        {
            // Only the key feeds the hash, so the card id and bounds can change without moving the
            // object's hash bucket.
            return DriverOutOfScopeEntityId.GetHashCode();
        }
    }
}
