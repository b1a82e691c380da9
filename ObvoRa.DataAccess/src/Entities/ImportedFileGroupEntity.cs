/*
 * Represents a customer's batch of imported files, with a user id, file count, processing flag,
 * status, source, file type, option text, step number and the list of its files. Equality and
 * hashing use the key and the scalar state fields, but not UserId or the ImportedFiles list. Two
 * groups that differ only in user or in loaded files are therefore Equal.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;
    using System.Collections.Generic;

    public class ImportedFileGroupEntity : EntityDefaultFieldsWithCustomerId, IEquatable<ImportedFileGroupEntity>
    {
        public int ImportedFileGroupEntityId { get; set; }

        public int FilesCount { get; set; }

        public bool IsProcessing { get; set; }

        public int UserId { get; set; }

        public int Status { get; set; }

        public int Source { get; set; }

        public int FileType { get; set; }

        public string Options { get; set; }

        public int Step { get; set; }

        /// <summary>
        /// Files whose group key points at this group. This list takes no part in Equals or
        /// GetHashCode.
        /// </summary>
        public virtual List<ImportedFileEntity> ImportedFiles { get; set; }

        public bool Equals(ImportedFileGroupEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Options is compared with the string == operator, which compares text ordinally just
            // as string.Equals does, and treats null as equal to null.
            return this.ImportedFileGroupEntityId == other.ImportedFileGroupEntityId
                   && this.FilesCount == other.FilesCount
                   && this.IsProcessing == other.IsProcessing
                   && this.Status == other.Status
                   && this.Source == other.Source
                   && this.FileType == other.FileType
                   && this.Step == other.Step
                   && this.Options == other.Options;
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

            return Equals((ImportedFileGroupEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes in the same eight fields as Equals, in a different order. The order
                // changes the resulting number but keeps the rule that Equal groups hash alike.
                var hashCode = this.ImportedFileGroupEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ this.FilesCount.GetHashCode();
                hashCode = (hashCode * 397) ^ this.IsProcessing.GetHashCode();
                hashCode = (hashCode * 397) ^ this.Status.GetHashCode();
                hashCode = (hashCode * 397) ^ this.Source.GetHashCode();
                hashCode = (hashCode * 397) ^ this.FileType.GetHashCode();
                hashCode = (hashCode * 397) ^ (this.Options != null ? this.Options.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.Step.GetHashCode();
                return hashCode;
            }
        }
    }
}
