/*
 * Holds one name and value pair; instances are equal when their runtime type, id, Name and Value
 * match, and the hash uses the id alone, so equal instances hash alike.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The last value the user entered in a named field.
    /// </summary>
    public class RecentEntryEntity : EntityDefaultFieldsWithCustomerId, IEquatable<RecentEntryEntity>
    {
        public int RecentEntryEntityId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public bool Equals(RecentEntryEntity other)
        {
            // Strings compare with ordinal, null-safe string.Equals, so two null Names match while
            // "a" and "A" do not.
            return other != null && RecentEntryEntityId == other.RecentEntryEntityId && string.Equals(Name, other.Name) && string.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((RecentEntryEntity)obj);
        }

        public override int GetHashCode()
        {
            return RecentEntryEntityId.GetHashCode();
        }
    }
}
