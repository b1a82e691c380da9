/*
 * Stores one out-of-scope period for a vehicle unit, with its source, an optional driver card and
 * the owning vehicle. Records are compared by value over these fields, and the key serves as the
 * hash.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An out-of-scope period read from a vehicle unit.
    /// </summary>
    public class VehicleOutOfScopeEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleOutOfScopeEntity>
    {
        public int VehicleOutOfScopeEntityId { get; set; }
        /// <summary>
        /// Nothing here checks that StartTime precedes EndTime.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public SourceType Source { get; set; }
        public int? DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleOutOfScopeEntity other)
        {
            // The source enum and the nullable driver card id take part in equality, so the same
            // period from two sources gives two unequal records.
            return other != null && VehicleOutOfScopeEntityId == other.VehicleOutOfScopeEntityId && StartTime == other.StartTime && EndTime == other.EndTime && Source == other.Source && DriverCardEntityId == other.DriverCardEntityId && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((VehicleOutOfScopeEntity)obj);
        }

        public override int GetHashCode()
        {
            return VehicleOutOfScopeEntityId.GetHashCode();
        }
    }
}
