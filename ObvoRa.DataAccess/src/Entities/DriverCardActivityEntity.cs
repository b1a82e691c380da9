/*
 * Stores one card-level activity code with its time span, tied to a driver card, and defines
 * equality over those columns plus the keys.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A card-level activity record (insertion, withdrawal) of a driver card.
    /// </summary>
    public class DriverCardActivityEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverCardActivityEntity>
    {
        public int DriverCardActivityEntityId { get; set; }
        public int Activity { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }

        public bool Equals(DriverCardActivityEntity other)
        {
            // Both bounds take part in equality, so two records for the same activity and card
            // with different end times are distinct.
            return other != null && DriverCardActivityEntityId == other.DriverCardActivityEntityId && Activity == other.Activity && StartTime == other.StartTime && EndTime == other.EndTime && DriverCardEntityId == other.DriverCardEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverCardActivityEntity)obj);
        }

        public override int GetHashCode()
        {
            // Only the key feeds the hash; changing the key while the object sits in a hash set or
            // dictionary strands it.
            return DriverCardActivityEntityId.GetHashCode();
        }
    }
}
