/*
 * Keeps one stored file for a driver, with its display and file names, creation date and raw
 * bytes, and compares documents column by column.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A document attached to a driver; DocumentData holds the file.
    /// </summary>
    public class DriverDocumentEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverDocumentEntity>
    {
        public int DriverDocumentEntityId { get; set; }
        /// <summary>
        /// A plain id with no navigation property, unlike entities that pair DriverEntityId with
        /// Driver.
        /// </summary>
        public int DriverId { get; set; }
        public string DocumentName { get; set; }
        public string FileName { get; set; }
        public DateTime CreatedDate { get; set; }
        public byte[] DocumentData { get; set; }

        public bool Equals(DriverDocumentEntity other)
        {
            // The two-argument Equals is object.Equals, which compares arrays by reference, so
            // identical bytes in separate arrays are not equal.
            return other != null && DriverDocumentEntityId == other.DriverDocumentEntityId && DriverId == other.DriverId && string.Equals(DocumentName, other.DocumentName) && string.Equals(FileName, other.FileName) && CreatedDate == other.CreatedDate && Equals(DocumentData, other.DocumentData);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverDocumentEntity)obj);
        }

        public override int GetHashCode()
        {
            return DriverDocumentEntityId.GetHashCode();
        }
    }
}
