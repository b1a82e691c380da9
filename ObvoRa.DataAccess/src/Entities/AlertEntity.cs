/*
 * Maps an alert row and compares alerts by every scalar column, hashing by the id alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An alert raised for a driver card or a vehicle; NotRemindAnymore is 1 when silenced.
    /// </summary>
    public class AlertEntity : EntityDefaultFieldsWithCustomerId, IEquatable<AlertEntity>
    {
        public int AlertEntityId { get; set; }
        public DateTime EventTime { get; set; }
        /// <summary>
        /// Null when no reminder time is set; Equals treats two nulls as equal.
        /// </summary>
        public DateTime? RemindTime { get; set; }
        /// <summary>
        /// An int, not a bool. Equals compares the raw number, so any two different values count as
        /// different.
        /// </summary>
        public int NotRemindAnymore { get; set; }
        public int AlertType { get; set; }
        public string AlertText { get; set; }

        public bool Equals(AlertEntity other)
        {
            // AlertText uses ordinal string.Equals, so texts that differ only in letter case are
            // unequal.
            return other != null && AlertEntityId == other.AlertEntityId && EventTime == other.EventTime && RemindTime == other.RemindTime && NotRemindAnymore == other.NotRemindAnymore && AlertType == other.AlertType && string.Equals(AlertText, other.AlertText);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((AlertEntity)obj);
        }

        public override int GetHashCode()
        {
            return AlertEntityId.GetHashCode();
        }
    }
}
