/*
 * Holds the settlement start day, the current period type, a row version and the list of existing
 * period items; equality compares the id, those two settings and the row version, and the hash
 * uses the id alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The settlement period setting and the periods already settled; RowVersion guards concurrent edits.
    /// </summary>
    public class TimesheetSettlementPeriodConfigurationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TimesheetSettlementPeriodConfigurationEntity>, IVersionable
    {
        public long TimesheetSettlementPeriodConfigurationEntityId { get; set; }
        public DateTime SettlementFirstDay { get; set; }
        public TimesheetSettlementType SettlementCurrentPeriodType { get; set; }
        [Timestamp]
        public byte[] RowVersion { get; set; }
        /// <summary>
        /// Items point back through their TimesheetSettlementPeriodConfigurationEntityId; this list
        /// is not compared in Equals.
        /// </summary>
        public virtual List<TimesheetSettlementPeriodConfigurationItemEntity> ExistingPeriods { get; set; }

        public bool Equals(TimesheetSettlementPeriodConfigurationEntity other)
        {
            // RowVersion uses the static object.Equals, so two arrays count as equal only when
            // both are null or are the same instance, not when they merely hold the same bytes.
            return other != null && TimesheetSettlementPeriodConfigurationEntityId == other.TimesheetSettlementPeriodConfigurationEntityId && SettlementFirstDay == other.SettlementFirstDay && SettlementCurrentPeriodType == other.SettlementCurrentPeriodType && Equals(RowVersion, other.RowVersion);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TimesheetSettlementPeriodConfigurationEntity)obj);
        }

        public override int GetHashCode()
        {
            return TimesheetSettlementPeriodConfigurationEntityId.GetHashCode();
        }
    }
}
