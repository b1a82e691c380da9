/*
 * Stores a user-set day type and notes for one local calendar date of a driver, with the time of
 * the last type change, and compares days field by field.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A driver's day type (work, leave, free day) set by the user, with notes.
    /// </summary>
    public class DriverDayEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverDayEntity>
    {
        public int DriverDayEntityId { get; set; }
        public DateTime DayLocalDate { get; set; }
        public int DayType { get; set; }
        /// <summary>
        /// Optional; two unset dates compare equal and an unset one never equals a set one.
        /// </summary>
        public DateTime? PreferedReturningDayDate { get; set; }
        public DateTime DayTypeModificationDate { get; set; }
        public string Notes { get; set; }
        public bool SwitchViolation { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }

        public bool Equals(DriverDayEntity other)
        {
            // DayTypeModificationDate is part of equality, so re-saving the same day type at a new
            // time yields an unequal object.
            return other != null && DriverDayEntityId == other.DriverDayEntityId && DayLocalDate == other.DayLocalDate && DayType == other.DayType && PreferedReturningDayDate == other.PreferedReturningDayDate && DayTypeModificationDate == other.DayTypeModificationDate && string.Equals(Notes, other.Notes) && SwitchViolation == other.SwitchViolation && DriverEntityId == other.DriverEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverDayEntity)obj);
        }

        public override int GetHashCode()
        {
            return DriverDayEntityId.GetHashCode();
        }
    }
}
