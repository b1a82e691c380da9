/*
 * Describes one file imported as part of a group: its name, source and status codes, card validity
 * and activity times, download time, a previous-download number, driver and vehicle text, valid
 * and invalid line counts, and logs. Each file belongs to exactly one group through a non-nullable
 * key. Equality and hashing cover only the key, file name, source, certificate and read status,
 * the five optional dates, and PreviousDownload. Two instances that differ only in other
 * properties, such as Logs, Status or the group key, are Equal.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;

    public class ImportedFileEntity : EntityDefaultFieldsWithCustomerId, IEquatable<ImportedFileEntity>
    {
        public int ImportedFileEntityId { get; set; }

        /// <summary>
        /// Non-nullable, so every file row needs a group; Equals does not compare this key.
        /// </summary>
        public int ImportedFileGroupEntityId { get; set; }
        public virtual ImportedFileGroupEntity ImportedFileGroup { get; set; }

        public string FileName { get; set; }

        public string SpeedInfo { get; set; }

        public int Source { get; set; }

        public int CertificateStatus { get; set; }

        public int ReadStatus { get; set; }

        public int FileType { get; set; }

        public DateTime? CardValidFrom { get; set; }

        public DateTime? CardExpirationDate { get; set; }

        public DateTime? FirstActivityTime { get; set; }

        public DateTime? LastActivityTime { get; set; }

        public DateTime? DownloadTime { get; set; }

        public long PreviousDownload { get; set; }

        public string Format { get; set; }

        public string Driver { get; set; }

        public string Vehicle { get; set; }

        public int ValidLines { get; set; }

        public int InvalidLines { get; set; }

        public string Logs { get; set; }

        public int Status { get; set; }

        public bool Equals(ImportedFileEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Nullable dates are equal when both are empty or both hold the same ticks; a set date
            // never equals an empty one. File name comparison is ordinal.
            return this.ImportedFileEntityId == other.ImportedFileEntityId
                   && string.Equals(this.FileName, other.FileName)
                   && this.Source == other.Source
                   && this.CertificateStatus == other.CertificateStatus
                   && this.ReadStatus == other.ReadStatus
                   && this.CardValidFrom.Equals(other.CardValidFrom)
                   && this.CardExpirationDate.Equals(other.CardExpirationDate)
                   && this.FirstActivityTime.Equals(other.FirstActivityTime)
                   && this.LastActivityTime.Equals(other.LastActivityTime)
                   && this.DownloadTime.Equals(other.DownloadTime)
                   && this.PreviousDownload.Equals(other.PreviousDownload);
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

            // Exact runtime type match is required, so derived-type instances never compare equal
            // through this overload.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((ImportedFileEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same eleven fields as Equals, so Equal instances share a hash. An empty
                // nullable date contributes 0, and arithmetic wraps on overflow.
                var hashCode = this.ImportedFileEntityId;
                hashCode = (hashCode * 397) ^ (this.FileName != null ? this.FileName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.Source.GetHashCode();
                hashCode = (hashCode * 397) ^ this.CertificateStatus.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ReadStatus.GetHashCode();
                hashCode = (hashCode * 397) ^ (this.CardValidFrom.HasValue ? this.CardValidFrom.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.CardExpirationDate.HasValue ? this.CardExpirationDate.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.FirstActivityTime.HasValue ? this.FirstActivityTime.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.LastActivityTime.HasValue ? this.LastActivityTime.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.DownloadTime.HasValue ? this.DownloadTime.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.PreviousDownload.GetHashCode();
                return hashCode;
            }
        }
    }
}
