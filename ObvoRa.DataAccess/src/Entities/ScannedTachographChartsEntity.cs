/*
 * Records a scanned tachograph chart file with its name, hash, chart count, optional date, driver
 * and vehicle, plus the processed charts linked to it. Equality and hashing use the same scalar
 * columns and ignore CreatedBy, the navigations and the ProcessedCharts list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class ScannedTachographChartsEntity : EntityDefaultFieldsWithCustomerId, IEquatable<ScannedTachographChartsEntity>
    {
        #region Properties

        public long ScannedTachographChartsEntityId { get; set; }

        /// <summary>
        /// The 255-character limit keeps FileName a bounded column, which SQL Server needs before
        /// the column can be an index key.
        /// </summary>
        [StringLength(255)]
        [Index]
        public string FileName { get; set; }

        public bool IsFileDeleted { get; set; }

        public string FileHash { get; set; }

        public int TachographChartsCount { get; set; }

        public DateTime? ChartDate { get; set; }

        public int? DriverEntityId { get; set; }

        public virtual DriverEntity Driver { get; set; }

        public int? VehicleEntityId { get; set; }

        public virtual VehicleEntity Vehicle { get; set; }

        public bool DontReadActivities { get; set; }

        public string CreatedBy { get; set; }

        public virtual List<DriverTachographChartEntity> ProcessedCharts { get; set; }

        #endregion

        #region Equatable

        /// <summary>
        /// Compares strings ordinally with nulls equal, and compares ChartDate, DriverEntityId and
        /// VehicleEntityId as nullables, so two unset values match. CreatedBy is left out, so two
        /// records differing only in CreatedBy are equal.
        /// </summary>
        public bool Equals(ScannedTachographChartsEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return ScannedTachographChartsEntityId == other.ScannedTachographChartsEntityId
                   && string.Equals(FileName, other.FileName) && IsFileDeleted == other.IsFileDeleted && string.Equals(FileHash, other.FileHash)
                   && TachographChartsCount == other.TachographChartsCount && ChartDate.Equals(other.ChartDate)
                   && DriverEntityId == other.DriverEntityId && VehicleEntityId == other.VehicleEntityId && DontReadActivities == other.DontReadActivities;
        }

        /// <summary>
        /// Requires the exact runtime type before delegating to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((ScannedTachographChartsEntity)obj);
        }

        /// <summary>
        /// Hashes the nine properties Equals compares, in the same order, with 0 for null strings;
        /// a null ChartDate or foreign key also hashes to 0 through its nullable GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = ScannedTachographChartsEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ (FileName != null ? FileName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsFileDeleted.GetHashCode();
                hashCode = (hashCode * 397) ^ (FileHash != null ? FileHash.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ TachographChartsCount;
                hashCode = (hashCode * 397) ^ ChartDate.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ VehicleEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ DontReadActivities.GetHashCode();

                return hashCode;
            }
        }

        #endregion
    }
}
