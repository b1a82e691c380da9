/*
 * Represents one event on a trip: optional date, destination country and city, optional vehicle,
 * vehicle type, event kind, comments, a transit flag and TMS data, linked to its trip by
 * TripEntityId. Equals and GetHashCode both use the same ten fields. TmsDocument, TmsType and the
 * navigation objects are outside both. A change to the field list of one method needs the same
 * change in the other, so that equal objects keep hashing alike.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class TripItemEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TripItemEntity>
    {
        public int TripItemEntityId { get; set; }
        /// <summary>
        /// Nullable date: Equals uses Nullable.Equals, so two missing dates are equal, and a
        /// missing date never equals a set one.
        /// </summary>
        public DateTime? EventDate { get; set; }
        public int? DestinationCountryId { get; set; }

        public virtual CountryDictionaryEntity DestinationCountry { get; set; }
        public string DestinationCityName { get; set; }
        public int? VehicleId { get; set; }

        public virtual VehicleEntity Vehicle { get; set; }

        public TripVehicleType TripVehicleType { get; set; }
        public TripEventEnum EventId { get; set; }
        public int TripEntityId { get; set; }
        public virtual TripEntity Trip { get; set; }
        public string Comments { get; set; }
        public bool IsTransit { get; set; }
        public string TmsDocument { get; set; }
        public TmsRouteType TmsType { get; set; }

        /// <summary>
        /// The foreign-key ids stand in for the DestinationCountry, Vehicle and Trip objects.
        /// Whether those objects are populated does not affect the result.
        /// </summary>
        public bool Equals(TripItemEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return TripItemEntityId == other.TripItemEntityId &&
                EventDate.Equals(other.EventDate) &&
                DestinationCountryId == other.DestinationCountryId &&
                string.Equals(DestinationCityName, other.DestinationCityName) &&
                VehicleId == other.VehicleId &&
                TripVehicleType == other.TripVehicleType &&
                EventId == other.EventId &&
                TripEntityId == other.TripEntityId &&
                string.Equals(Comments, other.Comments) &&
                IsTransit == other.IsTransit;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact runtime type is checked before the cast, so the cast cannot fail, and any
            // other type returns false.
            return obj.GetType() == GetType() && Equals((TripItemEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Enums are cast to their int values. A nullable id hashes to 0 when null, so an
                // absent VehicleId or DestinationCountryId adds only the 397 scaling of the
                // running value.
                int hashCode = TripItemEntityId;
                hashCode = (hashCode * 397) ^ EventDate.GetHashCode();
                hashCode = (hashCode * 397) ^ DestinationCountryId.GetHashCode();
                hashCode = (hashCode * 397) ^ (DestinationCityName != null ? DestinationCityName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ VehicleId.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)TripVehicleType;
                hashCode = (hashCode * 397) ^ (int)EventId;
                hashCode = (hashCode * 397) ^ TripEntityId;
                hashCode = (hashCode * 397) ^ (Comments != null ? Comments.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsTransit.GetHashCode();
                return hashCode;
            }
        }
    }
}
