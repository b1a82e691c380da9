/*
 * Maps a stored tachograph file row with its file system times, checksum, size and activity range,
 * and compares rows by all of these columns.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A downloaded tachograph file (driver card or vehicle unit) and its file system details.
    /// </summary>
    public class CardFileEntity : EntityDefaultFieldsWithCustomerId, IEquatable<CardFileEntity>
    {
        public int CardFileEntityId { get; set; }
        public string Name { get; set; }
        public string Directory { get; set; }
        /// <summary>
        /// A CRC-32 value has at most 32 bits, so it fits a long without going negative, which an
        /// int could not promise.
        /// </summary>
        public long ContentCrc32 { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastAccessTime { get; set; }
        public DateTime LastWriteTime { get; set; }
        /// <summary>
        /// A long, so sizes above int.MaxValue bytes fit.
        /// </summary>
        public long Length { get; set; }
        public int Source { get; set; }
        public DateTime? DownloadTime { get; set; }
        public DateTime? PreviousDownloadTime { get; set; }
        public DateTime? FirstActivityTime { get; set; }
        public DateTime? LastActivityTime { get; set; }
        /// <summary>
        /// A plain count stored with the row; nothing here derives it from FirstActivityTime and
        /// LastActivityTime.
        /// </summary>
        public int Days { get; set; }

        public bool Equals(CardFileEntity other)
        {
            // DateTime == compares ticks only, so equal times with a different Kind still match.
            // Nullable times match only when both are null or both are equal.
            return other != null && CardFileEntityId == other.CardFileEntityId && string.Equals(Name, other.Name) && string.Equals(Directory, other.Directory) && ContentCrc32 == other.ContentCrc32 && CreationTime == other.CreationTime && LastAccessTime == other.LastAccessTime && LastWriteTime == other.LastWriteTime && Length == other.Length && Source == other.Source && DownloadTime == other.DownloadTime && PreviousDownloadTime == other.PreviousDownloadTime && FirstActivityTime == other.FirstActivityTime && LastActivityTime == other.LastActivityTime && Days == other.Days;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((CardFileEntity)obj);
        }

        public override int GetHashCode()
        {
            return CardFileEntityId.GetHashCode();
        }
    }
}
