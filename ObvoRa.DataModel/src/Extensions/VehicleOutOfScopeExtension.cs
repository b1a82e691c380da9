/*
 * Converts periods when a vehicle was out of scope between three shapes: the business object, the
 * database entity and a flat light DTO that already carries registration and driver card columns.
 * Each business object is built with its plain fields first. Then SetRelatedVehicleIdentification
 * attaches the vehicle's number and id, and SetRelatedDriver attaches the driver card only when
 * one is present. List overloads apply the single conversions eagerly.
 */
using System.Linq;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>Defines the <see cref="VehicleOutOfScopeExtension" /> class.</summary>
    public static class VehicleOutOfScopeExtension
    {
        /// <summary>Converts to entity.</summary>
        /// <param name="vehicleOutOfScope">vehicleOutOfScope.</param>
        /// <returns></returns>
        public static VehicleOutOfScopeEntity ConvertToEntity(this ObvoRa.DataModel.Containers.DriverActivity.VehicleSourceOutOfScope vehicleOutOfScope)
        {
            // The business id is reused as the entity key unchanged.
            var vehicleOutOfScopeEntityId = vehicleOutOfScope.OutOfScopeId;

            // A DriverCardId of 0 means no driver and becomes a null key. Any other value,
            // negative included, is kept: 0 gives null and 12 gives 12.
            int? driverEntityId = vehicleOutOfScope.DriverCardId != 0 ? vehicleOutOfScope.DriverCardId : (int?)null;

            return new VehicleOutOfScopeEntity
            {
                VehicleOutOfScopeEntityId = vehicleOutOfScopeEntityId,
                VehicleIdentificationEntityId = vehicleOutOfScope.VehicleIdentificationId,
                StartTime = vehicleOutOfScope.StartTime,
                EndTime = vehicleOutOfScope.EndTime,
                DriverCardEntityId = driverEntityId,
                Source = vehicleOutOfScope.Source
            };
        }

        /// <summary>Converts to business object.</summary>
        /// <param name="entity">vehicleOutOfScopeEntity.</param>
        /// <returns></returns>
        public static ObvoRa.DataModel.Containers.DriverActivity.VehicleSourceOutOfScope ConvertToBusinessObject(this VehicleOutOfScopeEntity entity)
        {
            // DriverId is not set on this path, while the light DTO path sets it.
            var result = new Containers.DriverActivity.VehicleSourceOutOfScope
            {
                OutOfScopeId = entity.VehicleOutOfScopeEntityId,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                Source = entity.Source
            };

            // GetVehicleRegistrationNumber returns null when the VehicleIdentification navigation
            // was not loaded. The identification id still comes from the foreign key column, so
            // the vehicle is attached by id with a null number.
            var vehicleRegistrationNumber = entity.VehicleIdentification.GetVehicleRegistrationNumber();
            var vehicleIdentificationId = entity.VehicleIdentificationEntityId;

            result.SetRelatedVehicleIdentification(vehicleRegistrationNumber, vehicleIdentificationId);

            // The driver is attached only when the DriverCard navigation is loaded. A null
            // DriverCardEntityId then falls back to 0, which matches the 0-means-none rule used in
            // ConvertToEntity.
            if (entity.DriverCard != null)
            {
                var driverCardNumber = new Containers.Driver.DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode);
                var driverCardId = entity.DriverCardEntityId.HasValue ? entity.DriverCardEntityId.Value : 0;

                result.SetRelatedDriver(driverCardNumber, driverCardId);
            }

            return result;
        }

        /// <summary>
        /// The light DTO already holds the registration and card columns flattened, so no
        /// navigation objects are needed.
        /// </summary>
        public static ObvoRa.DataModel.Containers.DriverActivity.VehicleSourceOutOfScope ConvertToBusinessObject(this ObvoRa.DataModel.Containers.Driver.VehicleSourceOutOfScopeLightDto entity)
        {
            var result = new Containers.DriverActivity.VehicleSourceOutOfScope
            {
                OutOfScopeId = entity.OutOfScopeId,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                DriverId = entity.DriverId,
                Source = entity.Source
            };

            // Built directly from the DTO's columns, so unlike the entity path the registration
            // number is never null here.
            var vehicleRegistrationNumber = new Containers.Vehicle.VehicleRegistrationNumber(
                entity.RegistrationNumber,
                entity.NotNormalizedRegistrationNumber,
                entity.AliasOfRegistrationNumber);

            var vehicleIdentificationId = entity.VehicleIdentificationId;

            result.SetRelatedVehicleIdentification(vehicleRegistrationNumber, vehicleIdentificationId);

            // The presence of a card is decided by DriverCardId alone. A null issuing nation code
            // is passed as 0, and the card number is used as it stands.
            if (entity.DriverCardId.HasValue)
            {
                var driverCardNumber = new Containers.Driver.DriverCardNumber(
                    entity.DriverCardNumber,
                    entity.CardIssuingNationCode ?? 0);
                var driverCardId = entity.DriverCardId.Value;

                result.SetRelatedDriver(driverCardNumber, driverCardId);
            }

            return result;
        }

        /// <summary>Converts to entity.</summary>
        /// <param name="vehicleOutOfScopes">vehicleOutOfScopes.</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<VehicleOutOfScopeEntity> ConvertToEntity(this System.Collections.Generic.ICollection<ObvoRa.DataModel.Containers.DriverActivity.VehicleSourceOutOfScope> vehicleOutOfScopes)
        {
            // ToList runs every conversion immediately, so the returned list does not depend on
            // later changes to the source collection.
            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(vehicleOutOfScopes, activity => activity.ConvertToEntity()));
        }

        /// <summary>Converts to business object.</summary>
        /// <param name="entity">vehicleOutOfScopeEntity.</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<Containers.DriverActivity.VehicleSourceOutOfScope> ConvertToBusinessObject(this System.Collections.Generic.List<VehicleOutOfScopeEntity> entity)
        {
            // Same eager mapping for entities. Each element goes through the entity overload, with
            // its navigation rules.
            return System.Linq.Enumerable.ToList<Containers.DriverActivity.VehicleSourceOutOfScope>(System.Linq.Enumerable.Select<VehicleOutOfScopeEntity, Containers.DriverActivity.VehicleSourceOutOfScope>(entity, (VehicleOutOfScopeEntity activityEntity) => activityEntity.ConvertToBusinessObject()));
        }

        public static System.Collections.Generic.List<Containers.DriverActivity.VehicleSourceOutOfScope> ConvertToBusinessObject(this System.Collections.Generic.List<Containers.Driver.VehicleSourceOutOfScopeLightDto> entity)
        {
            // Each DTO goes through the light overload, so DriverId is filled, as it is not for
            // entities.
            return entity.Select(activityEntity => activityEntity.ConvertToBusinessObject()).ToList();
        }
    }
}
