/*
 * Carries a flat summary of a stored card file as plain auto-properties with no change
 * notification: file name, location, checksum, timestamps and length, the activity period it
 * covers and the driver card it belongs to.
 */
using System;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class CardFileLightDto
    {
        public int CardFileId { get; set; }
        public string Name { get; set; }
        public string Directory { get; set; }
        public long ContentCrc32 { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastAccessTime { get; set; }
        public DateTime LastWriteTime { get; set; }
        public long Length { get; set; }
        public int FileSource { get; set; }
        public DateTime? DownloadTime { get; set; }
        public DateTime? PreviousDownloadTime { get; set; }
        public DateTime? FirstActivityTime { get; set; }
        public DateTime? LastActivityTime { get; set; }
        public int Days { get; set; }
        public int DriverCardId { get; set; }
        public string DriverCardNumber { get; set; }
        public int CardIssuingNationCode { get; set; }

        /// <summary>
        /// Members take the implicit values 0 and 1 in declaration order.
        /// </summary>
        public enum Source
        {
            DiscLoadedFile,
            ReaderLoadedFile,
        }
    }
}
