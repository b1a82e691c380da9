/*
 * Converts vehicle place records, meaning places with a nation code, entry type, time range and
 * optional GNSS position, between the business object, the database entity and a light DTO. To the
 * entity, the entry type is stored as an int and the GNSS record is spread over three nullable
 * columns. From the entity or DTO, times pass through Truncate and a GNSS record is rebuilt only
 * when all three columns have values. The vehicle and driver card are attached through
 * SetRelatedVehicleIdentification and SetRelatedDriver, and list overloads apply the single
 * conversions eagerly.
 */
using System.Linq;
using ObvoRa.DataAccess.Entities;
using VehicleSourcePlace = ObvoRa.DataModel.Containers.Driver.VehicleSourcePlace;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>Defines the <see cref="VehiclePlaceExtension" /> class.</summary>
    public static class VehiclePlaceExtension
    {
        /// <summary>Converts to entity.</summary>
        /// <param name="vehiclePlace">vehiclePlace.</param>
        /// <returns></returns>
        public static VehiclePlaceEntity ConvertToEntity(this VehicleSourcePlace vehiclePlace)
        {
            // The place id is reused as the entity key unchanged.
            var vehiclePlaceEntityId = vehiclePlace.PlaceId;

            // Only a positive card id is kept, and both 0 and negatives become a null key: 5 gives
            // 5, while 0 or -1 give null. The out-of-scope conversion keeps negatives.
            int? driverEntityId = vehiclePlace.DriverCardId > 0 ? vehiclePlace.DriverCardId : (int?)null;

            // EntryType is stored as its int value, and ConvertToBusinessObject casts it back to
            // PlaceEntryType. Start and end times are written without Truncate.
            var result = new VehiclePlaceEntity
            {
                VehiclePlaceEntityId = vehiclePlaceEntityId,
                DriverCardEntityId = driverEntityId,
                VehicleIdentificationEntityId = vehiclePlace.VehicleIdentificationId,
                NationCode = vehiclePlace.NationCode,
                EntryType = (int)vehiclePlace.EntryType,
                StartTime = vehiclePlace.StartTime,
                EndTime = vehiclePlace.EndTime,
                IsDeleted = vehiclePlace.IsDeleted
            };

            // With no GNSS record, the three GNSS columns keep their defaults, and reading them
            // back as all null yields no GnssPlace.
            if (vehiclePlace.GnssPlace != null)
            {
                result.GnssTimeStamp = vehiclePlace.GnssPlace.TimeStamp;
                result.GnssLatitude = vehiclePlace.GnssPlace.Latitude;
                result.GnssLongitude = vehiclePlace.GnssPlace.Longitude;
            }

            return result;
        }

        /// <summary>Converts to business object.</summary>
        /// <param name="entity">vehiclePlaceEntity.</param>
        /// <returns></returns>
        public static VehicleSourcePlace ConvertToBusinessObject(this VehiclePlaceEntity entity)
        {
            // Truncate is applied only when reading, so times written by ConvertToEntity go
            // through it only on the next read. Modified comes from the entity and is not written
            // back.
            var result = new VehicleSourcePlace
            {
                PlaceId = entity.VehiclePlaceEntityId,
                NationCode = entity.NationCode,
                EntryType = (DataModel.Containers.Driver.DriverPlace.PlaceEntryType)entity.EntryType,
                StartTime = entity.StartTime.Truncate(),
                EndTime = entity.EndTime.Truncate(),
                IsDeleted = entity.IsDeleted,
                Modified = entity.Modified
            };

            // A missing VehicleIdentification navigation gives a null registration number, but the
            // id from the foreign key column is still attached.
            var vehicleRegistrationNumber = entity.VehicleIdentification.GetVehicleRegistrationNumber();
            var vehicleIdentificationId = entity.VehicleIdentificationEntityId;

            result.SetRelatedVehicleIdentification(vehicleRegistrationNumber, vehicleIdentificationId);

            // The driver is attached only when the DriverCard navigation is loaded, and a null key
            // falls back to id 0.
            if (entity.DriverCard != null)
            {
                var driverCardNumber = new Containers.Driver.DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode);
                var driverCardId = entity.DriverCardEntityId.HasValue ? entity.DriverCardEntityId.Value : 0;

                result.SetRelatedDriver(driverCardNumber, driverCardId);
            }

            // All three columns must have values. A row with, for example, a timestamp but no
            // longitude yields no GnssPlace at all.
            if (entity.GnssTimeStamp.HasValue &&
               entity.GnssLatitude.HasValue &&
               entity.GnssLongitude.HasValue)
            {
                // The argument order is latitude, longitude, then timestamp.
                result.GnssPlace = new Containers.Driver.GnssPlaceRecord(
                    entity.GnssLatitude.Value,
                    entity.GnssLongitude.Value,
                    entity.GnssTimeStamp.Value);
            }

            return result;
        }

        /// <summary>Converts to business object.</summary>
        /// <param name="entity">vehicleSourcePlaceLightDto.</param>
        /// <returns></returns>
        public static VehicleSourcePlace ConvertToBusinessObject(this Containers.Driver.VehicleSourcePlaceLightDto entity)
        {
            // The DTO's EntryType is already the enum, so no cast is needed, and DriverId is
            // filled here, as it is not on the entity path.
            var result = new VehicleSourcePlace
            {
                PlaceId = entity.PlaceId,
                NationCode = entity.NationCode,
                EntryType = entity.EntryType,
                StartTime = entity.StartTime.Truncate(),
                EndTime = entity.EndTime.Truncate(),
                DriverId = entity.DriverId,
                IsDeleted = entity.IsDeleted,
                Modified = entity.Modified
            };

            // Unlike the out-of-scope DTO, this DTO carries the identification entity itself, so
            // the number is null when that object is null.
            var vehicleRegistrationNumber = entity.VehicleIdentification.GetVehicleRegistrationNumber();
            var vehicleIdentificationId = entity.VehicleIdentificationEntityId;

            result.SetRelatedVehicleIdentification(vehicleRegistrationNumber, vehicleIdentificationId);

            if (entity.GnssTimeStamp.HasValue &&
               entity.GnssLatitude.HasValue &&
               entity.GnssLongitude.HasValue)
            {
                result.GnssPlace = new Containers.Driver.GnssPlaceRecord(
                    entity.GnssLatitude.Value,
                    entity.GnssLongitude.Value,
                    entity.GnssTimeStamp.Value);
            }

            // A null nation code is passed as 0, and the presence of a card is decided by
            // DriverCardId alone.
            if (entity.DriverCardId.HasValue)
            {
                var driverCardNumber = new Containers.Driver.DriverCardNumber(
                    entity.DriverCardNumber, 
                    entity.CardIssuingNationCode ?? 0);

                result.SetRelatedDriver(driverCardNumber, entity.DriverCardId.Value);
            }

            return result;
        }

        /// <summary>Converts to entity.</summary>
        /// <param name="vehiclePlaces">vehiclePlaces.</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<VehiclePlaceEntity> ConvertToEntity(this System.Collections.Generic.ICollection<VehicleSourcePlace> vehiclePlaces)
        {
            // Every place is converted at once through the single-entity rules, including the
            // positive-id check.
            return System.Linq.Enumerable.ToList<VehiclePlaceEntity>(System.Linq.Enumerable.Select(vehiclePlaces, place => place.ConvertToEntity()));
        }

        /// <summary>Converts to business object.</summary>
        /// <param name="entity">vehicleSourcePlaceLightDto.</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<VehicleSourcePlace> ConvertToBusinessObject(this System.Collections.Generic.List<Containers.Driver.VehicleSourcePlaceLightDto> entity)
        {
            // Eager conversion of DTOs, each through the light overload.
            return entity.Select(activityEntity => activityEntity.ConvertToBusinessObject()).ToList();
        }

        /// <summary>Converts to business object.</summary>
        /// <param name="entity">vehiclePlaceEntity.</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<VehicleSourcePlace> ConvertToBusinessObject(this System.Collections.Generic.List<VehiclePlaceEntity> entity)
        {
            // Eager conversion of entities, each of which needs its navigations loaded to carry
            // vehicle number and driver card.
            return entity.Select(activityEntity => activityEntity.ConvertToBusinessObject()).ToList();
        }
    }
}
