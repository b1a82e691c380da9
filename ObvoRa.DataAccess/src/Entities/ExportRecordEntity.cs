using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Represents a record that needs to be sent to a web service
    /// </summary>
    public class ExportRecordEntity : EntityDefaultFieldsWithCustomerId, IEquatable<ExportRecordEntity>
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public long ExportRecordEntityId { get; set; }

        /// <summary>
        ///     Id of the entity that should be sent to a web service. This is easier to track an entity than by specifying a
        ///     generic
        ///     type
        /// </summary>
        public long EntityToExportId { get; set; }

        /// <summary>
        ///     Determines the type of the entity to export
        /// </summary>
        public EntityType EntityToExportType { get; set; }

        /// <summary>
        ///     What version
        /// </summary>
        public DateTime ExportedVersion { get; set; }

        /// <summary>
        ///     Said that record was successfully sent to a web service, or it changes since
        /// </summary>
        public bool IsExported { get; set; }

        /// <summary>
        ///     The count of tries this Record has been tried to be exported
        /// </summary>
        public int Tries { get; set; }

        /// <summary>
        ///     The Last Error that had occured at the time when an export has been tried.
        /// </summary>
        public string LastError { get; set; }

        /// <inheritdoc />
        public bool Equals(ExportRecordEntity other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Tries, LastError and IsExported are compared, so every failed attempt or status
            // change makes the record unequal to its earlier state and changes its hash. Remove it
            // from any hash-based set before updating it. EntityToExportId and EntityToExportType
            // together name the target, so the same id with another type is a different record.
            return ExportRecordEntityId == other.ExportRecordEntityId &&
                   EntityToExportId == other.EntityToExportId && EntityToExportType == other.EntityToExportType &&
                   ExportedVersion.Equals(other.ExportedVersion) && IsExported == other.IsExported &&
                   Tries == other.Tries && string.Equals(LastError, other.LastError);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null)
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

            return Equals((ExportRecordEntity)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap instead of throwing.
            unchecked
            {
                var hashCode = ExportRecordEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ EntityToExportId.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)EntityToExportType;
                // ExportedVersion hashes by ticks and ignores DateTimeKind, as DateTime.Equals
                // does.
                hashCode = (hashCode * 397) ^ ExportedVersion.GetHashCode();
                hashCode = (hashCode * 397) ^ IsExported.GetHashCode();
                // Tries goes in as its raw int, so every increment changes the hash.
                hashCode = (hashCode * 397) ^ Tries;
                hashCode = (hashCode * 397) ^ (LastError != null ? LastError.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
