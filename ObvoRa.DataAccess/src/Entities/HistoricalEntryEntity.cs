/*
 * Stores one dated historical entry for a customer: a type, a string value and the entry date.
 * Equality and hashing use the same four fields: key, type, value and date.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;

    public class HistoricalEntryEntity : EntityDefaultFieldsWithCustomerId, IEquatable<HistoricalEntryEntity>
    {
        public long HistoricalEntryEntityId { get; set; }

        /// <summary>
        /// Marks the entry type column for a database index, so queries filtering by type can use
        /// it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Index]
        public HistoricalEntryType EntryType { get; set; }

        public string EntryValue { get; set; }

        public DateTime EntryDate { get; set; }

        public bool Equals(HistoricalEntryEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Short-circuits on the key first. The value strings compare ordinally, with null
            // equal to null, and the dates compare by ticks.
            return this.HistoricalEntryEntityId == other.HistoricalEntryEntityId
                && this.EntryType == other.EntryType
                && string.Equals(this.EntryValue, other.EntryValue)
                && this.EntryDate.Equals(other.EntryDate);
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

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((HistoricalEntryEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = this.HistoricalEntryEntityId.GetHashCode();
                // The enum is cast to int before it is mixed in.
                hashCode = (hashCode * 397) ^ (int)this.EntryType;
                hashCode = (hashCode * 397) ^ (this.EntryValue != null ? this.EntryValue.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.EntryDate.GetHashCode();
                return hashCode;
            }
        }
    }
}
