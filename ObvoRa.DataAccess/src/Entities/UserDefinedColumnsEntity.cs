/*
 * Stores one user's column configuration as a single serialized string, keyed by user id and an
 * integer Type. Equals and GetHashCode are value-based over those fields and the row id.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class UserDefinedColumnsEntity : EntityDefaultFieldsWithCustomerId, IEquatable<UserDefinedColumnsEntity>
    {
        public int UserDefinedColumnsEntityId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Compared as a whole string. Any textual difference in the serialized form makes two rows
        /// unequal, even if both would describe the same columns.
        /// </summary>
        public string SerializedColumns { get; set; }

        public int Type { get; set; }

        public bool Equals(UserDefinedColumnsEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return UserDefinedColumnsEntityId == other.UserDefinedColumnsEntityId
                   && UserId == other.UserId
                   && string.Equals(SerializedColumns, other.SerializedColumns)
                   && Type == other.Type;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj.GetType() == GetType() && Equals((UserDefinedColumnsEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: id 1 and UserId 5 give (1 * 397) ^ 5 = 392, before the string hash and
                // Type are mixed in.
                var hashCode = UserDefinedColumnsEntityId;
                hashCode = (hashCode * 397) ^ UserId;
                hashCode = (hashCode * 397) ^ (SerializedColumns != null ? SerializedColumns.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Type;
                return hashCode;
            }
        }
    }
}
