/*
 * Holds one component type code with three independent flags saying whether it counts toward sick
 * leave, leave or the leave base; any combination, including none, can be stored. It derives from
 * EntityDefaultFields rather than the customer-id base, and equality covers the id, code and flags
 * with the hash from the id alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Which timesheet amount components count into leave and sick leave pay.
    /// </summary>
    public class TimesheetLeavesConfigurationItemEntity : EntityDefaultFields, IEquatable<TimesheetLeavesConfigurationItemEntity>
    {
        public long TimesheetLeavesConfigurationItemEntityId { get; set; }
        /// <summary>
        /// A raw short code with no enum in this class; Equals compares the number.
        /// </summary>
        public short ComponentType { get; set; }
        public bool IsSickLeaveComponent { get; set; }
        public bool IsLeaveComponent { get; set; }
        public bool IsLeaveBaseComponent { get; set; }

        public bool Equals(TimesheetLeavesConfigurationItemEntity other)
        {
            return other != null && TimesheetLeavesConfigurationItemEntityId == other.TimesheetLeavesConfigurationItemEntityId && ComponentType == other.ComponentType && IsSickLeaveComponent == other.IsSickLeaveComponent && IsLeaveComponent == other.IsLeaveComponent && IsLeaveBaseComponent == other.IsLeaveBaseComponent;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TimesheetLeavesConfigurationItemEntity)obj);
        }

        public override int GetHashCode()
        {
            return TimesheetLeavesConfigurationItemEntityId.GetHashCode();
        }
    }
}
