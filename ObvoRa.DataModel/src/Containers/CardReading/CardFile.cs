/*
 * Describes one stored card file: where it came from, its location and file-system times, its
 * content checksum and size, the card validity window, and the span and count of its recorded
 * activity days.
 */
using System;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class CardFile
    {
        /// <summary>
        /// Tells whether the file was loaded from disc or read from a card reader.
        /// </summary>
        public enum Source
        {
            DiscLoadedFile,
            ReaderLoadedFile
        }

        public int CardFileId { get; set; }

        /// <summary>
        /// Nazwa pliku - bez scierzki do katalogu
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Pełna ścierzka do katalogu
        /// </summary>
        public string Directory { get; set; }


        public long ContentCrc32 { get; set; }

        /// <summary>
        /// Card validity and download dates are nullable, so they may be unset, while the
        /// file-system times always hold a value.
        /// </summary>
        public DateTime? CardValidFrom { get; set; }

        public DateTime? CardExpirationDate { get; set; }


        public DateTime CreationTime { get; set; }

        public DateTime LastAccessTime { get; set; }

        public DateTime LastWriteTime { get; set; }

        public long Length { get; set; }


        public Source FileSource { get; set; }

        public DateTime? DownloadTime { get; set; }

        public DateTime? PreviousDownloadTime { get; set; }

        public DateTime? FirstActivityTime { get; set; }

        public DateTime? LastActivityTime { get; set; }

        public int Days { get; set; }

        public int ActivityDays { get; set; }
    }
}
