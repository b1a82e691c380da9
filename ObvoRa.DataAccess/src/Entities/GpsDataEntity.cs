/*
 * Records one period spent in a country: country and target country, arrival and leave times,
 * distance, city, a type code, several flags and a border-crossing counter. The row is linked
 * through nullable foreign keys to up to two drivers, a vehicle and a tachograph chart. Equality
 * compares every scalar and key property declared here but none of the navigation objects.
 * GetHashCode mixes the same set, so Equal instances share a hash.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;

    public class GpsDataEntity : EntityDefaultFields, IEquatable<GpsDataEntity>
    {
        public int GpsDataEntityId { get; set; }

        public string Country { get; set; }

        public string TargetCountry { get; set; }

        public DateTime? ArriveDate { get; set; }

        public DateTime? LeaveDate { get; set; }

        /// <summary>
        /// Nullable keys let a row have no driver, vehicle or chart. In Equals, the lifted !=
        /// treats two nulls as equal and a null against a value as different.
        /// </summary>
        public int? DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }

        /// <summary>
        /// Second driver slot, kept separate from the first; two rows with the same pair of drivers
        /// in swapped slots are not Equal.
        /// </summary>
        public int? Driver2EntityId { get; set; }
        public virtual DriverEntity Driver2 { get; set; }

        public int? VehicleEntityId { get; set; }
        public virtual VehicleEntity Vehicle { get; set; }

        public long? DriverTachographChartEntityId { get; set; }
        public virtual DriverTachographChartEntity DriverTachographChartEntity { get; set; }

        public int Distance { get; set; }

        public int Verified { get; set; }

        public bool InProgress { get; set; }

        public bool IsMinimalWages { get; set; }

        public bool IsTransit { get; set; }

        public int Type { get; set; }

        public string City { get; set; }

        /// <summary>
        /// Marks the column for a non-unique database index when the schema is generated; the
        /// attribute has no effect on equality.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Index]
        public int BorderCrossingCounter { get; set; }

        /// <summary>
        /// Compares fields one by one in declaration order, with the chart key checked last,
        /// returning false at the first difference. Strings compare ordinally. Nullable dates match
        /// when both are empty or both hold values with equal ticks; DateTime equality ignores
        /// Kind, so the same clock value with different Kind counts as equal.
        /// </summary>
        public bool Equals(GpsDataEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (GpsDataEntityId != other.GpsDataEntityId)
            {
                return false;
            }

            if (!string.Equals(Country, other.Country))
            {
                return false;
            }

            if (!string.Equals(TargetCountry, other.TargetCountry))
            {
                return false;
            }

            if (!ArriveDate.Equals(other.ArriveDate))
            {
                return false;
            }

            if (!LeaveDate.Equals(other.LeaveDate))
            {
                return false;
            }

            if (DriverEntityId != other.DriverEntityId)
            {
                return false;
            }

            if (Driver2EntityId != other.Driver2EntityId)
            {
                return false;
            }

            if (VehicleEntityId != other.VehicleEntityId)
            {
                return false;
            }

            if (Distance != other.Distance)
            {
                return false;
            }

            if (Verified != other.Verified)
            {
                return false;
            }

            if (InProgress != other.InProgress)
            {
                return false;
            }

            if (IsMinimalWages != other.IsMinimalWages)
            {
                return false;
            }

            if (IsTransit != other.IsTransit)
            {
                return false;
            }

            if (Type != other.Type)
            {
                return false;
            }

            if (!string.Equals(City, other.City))
            {
                return false;
            }

            if (BorderCrossingCounter != other.BorderCrossingCounter)
            {
                return false;
            }

            if (DriverTachographChartEntityId != other.DriverTachographChartEntityId)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact runtime type match is required, so a derived-type instance never equals a base
            // instance through this overload.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((GpsDataEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Begins with the int key and folds in 16 further fields by multiplying by 397 and
                // XORing, in unchecked arithmetic. Empty nullables and null strings each
                // contribute 0. Plain int fields such as Distance, Verified and Type are XORed in
                // directly.
                var hashCode = GpsDataEntityId;
                hashCode = (hashCode * 397) ^ (Country != null ? Country.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (TargetCountry != null ? TargetCountry.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ArriveDate.GetHashCode());
                hashCode = (hashCode * 397) ^ (LeaveDate.GetHashCode());
                hashCode = (hashCode * 397) ^ (DriverEntityId.GetHashCode());
                hashCode = (hashCode * 397) ^ (Driver2EntityId.GetHashCode());
                hashCode = (hashCode * 397) ^ (VehicleEntityId.GetHashCode());
                hashCode = (hashCode * 397) ^ (Distance);
                hashCode = (hashCode * 397) ^ (Verified);
                hashCode = (hashCode * 397) ^ (InProgress.GetHashCode());
                hashCode = (hashCode * 397) ^ (IsMinimalWages.GetHashCode());
                hashCode = (hashCode * 397) ^ (IsTransit.GetHashCode());
                hashCode = (hashCode * 397) ^ (Type);
                hashCode = (hashCode * 397) ^ (City != null ? City.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ BorderCrossingCounter;
                hashCode = (hashCode * 397) ^ (DriverTachographChartEntityId.GetHashCode());
                return hashCode;
            }
        }
    }
}
