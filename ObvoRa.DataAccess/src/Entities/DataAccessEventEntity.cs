/*
 * Maps one logged event about a driver's data, optionally tied to a driver, and compares events by
 * id, operation, modification and driver key.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A logged access to or change of personal data; Created and CreatedBy tell when and by whom.
    /// </summary>
    public class DataAccessEventEntity : EntityDefaultFields, IEquatable<DataAccessEventEntity>
    {
        public int DataAccessEventEntityId { get; set; }
        /// <summary>
        /// Operation and Modification are short codes compared as plain numbers.
        /// </summary>
        public short Operation { get; set; }
        public short Modification { get; set; }
        /// <summary>
        /// Nullable, so an event can be stored without a driver; Equals then matches only rows
        /// whose key is also null.
        /// </summary>
        public int? DriverEntityId { get; set; }
        public virtual DriverEntity DriverEntity { get; set; }

        public bool Equals(DataAccessEventEntity other)
        {
            return other != null && DataAccessEventEntityId == other.DataAccessEventEntityId && Operation == other.Operation && Modification == other.Modification && DriverEntityId == other.DriverEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DataAccessEventEntity)obj);
        }

        public override int GetHashCode()
        {
            return DataAccessEventEntityId.GetHashCode();
        }
    }
}
