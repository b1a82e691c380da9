/*
 * Gives a driver log row value equality: two rows are equal when every scalar column matches. The
 * hash uses only the id, so rows that are equal always hash alike.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// One month's activity state of a driver, logged for licence counting.
    /// </summary>
    public class ActiveDriverLogEntity : EntityDefaultFields, IEquatable<ActiveDriverLogEntity>
    {
        public int ActiveDriverLogEntityId { get; set; }
        /// <summary>
        /// Nullable, so a row may have no driver; the name columns keep a copy of the driver's name
        /// in the row itself.
        /// </summary>
        public int? DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }
        public DateTime Period { get; set; }
        public DateTime UtcModifiedAt { get; set; }
        public bool IsActive { get; set; }
        public DriverLogEvent Event { get; set; }
        public string DriverName { get; set; }
        public string DriverSurname { get; set; }
        public bool IsPro { get; set; }

        public bool Equals(ActiveDriverLogEntity other)
        {
            // The Driver navigation is not compared, and string.Equals treats two null names as
            // equal.
            return other != null && ActiveDriverLogEntityId == other.ActiveDriverLogEntityId && DriverEntityId == other.DriverEntityId && Period == other.Period && UtcModifiedAt == other.UtcModifiedAt && IsActive == other.IsActive && Event == other.Event && string.Equals(DriverName, other.DriverName) && string.Equals(DriverSurname, other.DriverSurname) && IsPro == other.IsPro;
        }

        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so an instance of a derived type never equals
            // this one through this overload, although the typed overload ignores the type.
            return obj != null && obj.GetType() == GetType() && Equals((ActiveDriverLogEntity)obj);
        }

        public override int GetHashCode()
        {
            return ActiveDriverLogEntityId.GetHashCode();
        }
    }
}
