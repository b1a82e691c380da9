/*
 * Holds one imported route order: its identifier and date, loading and unloading dates and
 * countries, a percentage, completion flag, type code, and optional links to a vehicle and two
 * drivers. Equality compares the id, these values and the three foreign keys but not the
 * navigation objects, with the hash from the id alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A route order imported from the TMS, with its vehicle and up to two drivers.
    /// </summary>
    public class TmsDataEntity : EntityDefaultFields, IEquatable<TmsDataEntity>
    {
        public int TmsDataEntityId { get; set; }
        public string Identifier { get; set; }
        public DateTime? IdentifierDate { get; set; }
        public DateTime? LoadingDate { get; set; }
        public DateTime? UnloadingDate { get; set; }
        public string LoadingCountry { get; set; }
        public string UnloadingCountry { get; set; }
        /// <summary>
        /// Percentage and Type are plain ints with no range or enum enforced here.
        /// </summary>
        public int Percentage { get; set; }
        public bool Completed { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// All three links are optional: a null key leaves no vehicle or no first or second driver
        /// linked, and Driver2 can be set while Driver is null.
        /// </summary>
        public int? VehicleEntityId { get; set; }
        public virtual VehicleEntity Vehicle { get; set; }
        public int? DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }
        public int? Driver2EntityId { get; set; }
        public virtual DriverEntity Driver2 { get; set; }

        public bool Equals(TmsDataEntity other)
        {
            return other != null && TmsDataEntityId == other.TmsDataEntityId && string.Equals(Identifier, other.Identifier) && IdentifierDate == other.IdentifierDate && LoadingDate == other.LoadingDate && UnloadingDate == other.UnloadingDate && string.Equals(LoadingCountry, other.LoadingCountry) && string.Equals(UnloadingCountry, other.UnloadingCountry) && Percentage == other.Percentage && Completed == other.Completed && Type == other.Type && VehicleEntityId == other.VehicleEntityId && DriverEntityId == other.DriverEntityId && Driver2EntityId == other.Driver2EntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TmsDataEntity)obj);
        }

        public override int GetHashCode()
        {
            return TmsDataEntityId.GetHashCode();
        }
    }
}
