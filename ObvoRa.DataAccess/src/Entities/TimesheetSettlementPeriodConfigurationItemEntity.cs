/*
 * Holds one settlement period with start and end dates, a type and the key of its parent
 * configuration; equality compares all of these and the id, with the hash from the id alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// One settlement period.
    /// </summary>
    public class TimesheetSettlementPeriodConfigurationItemEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TimesheetSettlementPeriodConfigurationItemEntity>
    {
        public long TimesheetSettlementPeriodConfigurationItemEntityId { get; set; }
        /// <summary>
        /// Nothing here checks that PeriodStartDate is on or before PeriodEndDate, or that periods
        /// of one configuration do not overlap.
        /// </summary>
        public DateTime PeriodStartDate { get; set; }
        public DateTime PeriodEndDate { get; set; }
        public TimesheetSettlementType SettlementType { get; set; }
        /// <summary>
        /// A long to match the parent configuration's long id.
        /// </summary>
        public long TimesheetSettlementPeriodConfigurationEntityId { get; set; }

        public bool Equals(TimesheetSettlementPeriodConfigurationItemEntity other)
        {
            return other != null && TimesheetSettlementPeriodConfigurationItemEntityId == other.TimesheetSettlementPeriodConfigurationItemEntityId && PeriodStartDate == other.PeriodStartDate && PeriodEndDate == other.PeriodEndDate && SettlementType == other.SettlementType && TimesheetSettlementPeriodConfigurationEntityId == other.TimesheetSettlementPeriodConfigurationEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TimesheetSettlementPeriodConfigurationItemEntity)obj);
        }

        public override int GetHashCode()
        {
            return TimesheetSettlementPeriodConfigurationItemEntityId.GetHashCode();
        }
    }
}
