/*
 * Holds one driver's schedule for the month given by MonthFirstDay, with its day entries in
 * ScheduleDays, and gives it value equality. Only the key, MonthFirstDay and DriverEntityId take
 * part in Equals and GetHashCode. The day list, the DriverEntity navigation property and inherited
 * fields are ignored, so adding or editing days changes neither equality nor the hash.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Represents a month schedule for the driver
    /// </summary>
    public class DriverScheduleEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverScheduleEntity>
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public int DriverScheduleEntityId { get; set; }

        /// <summary>
        ///     What month is this for
        /// </summary>
        [Index]
        public DateTime MonthFirstDay { get; set; }

        /// <summary>
        ///     Foreign key
        /// </summary>
        public int DriverEntityId { get; set; }

        /// <summary>
        ///     Driver that owns this schedule
        /// </summary>
        public virtual DriverEntity DriverEntity { get; set; }

        /// <summary>
        ///     All days from this month
        /// </summary>
        public virtual List<DayScheduleEntity> ScheduleDays { get; set; }

        /// <inheritdoc />
        public bool Equals(DriverScheduleEntity other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // MonthFirstDay compares by ticks, so two schedules match only if their month values
            // agree to the tick, including any time-of-day part.
            return DriverScheduleEntityId == other.DriverScheduleEntityId &&
                   MonthFirstDay.Equals(other.MonthFirstDay) && DriverEntityId == other.DriverEntityId;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((DriverScheduleEntity)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Worked start: key 1 becomes 1 * 397 ^ the month's hash at the next step, and
                // that result is then multiplied by 397 and XORed with DriverEntityId. unchecked
                // lets these products wrap rather than throw.
                var hashCode = DriverScheduleEntityId;
                hashCode = (hashCode * 397) ^ MonthFirstDay.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverEntityId;
                return hashCode;
            }
        }
    }
}
