namespace ObvoRa.DataModel.Extensions
{
    using System.Collections.Generic;
    using DataAccess.Entities;
    using DataAccess.Entities.Administration;

    using ObvoRa.DataModel.Containers.Driver;
    using ObvoRa.DataModel.Containers.DriverActivity;

    /// <summary>
    /// Provides extension on <see cref="VehiclesUsed"/> objects.
    /// </summary>
    public static class VehicleUsedExtension
    {
        /// <summary>
        /// Converts a <see cref="VehiclesUsed"/> to a database entity.
        /// </summary>
        /// <param name="vehicleUsed">Object to be converted.</param>
        /// <returns>Converted <see cref="VehiclesUsedEntity"/> object.</returns>
        public static VehiclesUsedEntity ConvertToEntity(this VehiclesUsed vehicleUsed)
        {
            // A vehicle id of zero or below is stored as null, so a use with no known vehicle does
            // not point at a nonexistent row. Chart times kept in local time were moved to UTC when
            // loaded, so they go back to local time here.
            var local = vehicleUsed.Source == VehiclesUsedSource.TachographChartInLocal;
            return new VehiclesUsedEntity
                       {
                           VehiclesUsedEntityId = vehicleUsed.VehicleUsedId,
                           StartTime = local ? vehicleUsed.StartTime.ConvertToLocalTime() : vehicleUsed.StartTime,
                           EndTime = local ? vehicleUsed.EndTime.ConvertToLocalTime() : vehicleUsed.EndTime,
                           OdometerBegin = vehicleUsed.OdometerBegin,
                           OdometerEnd = vehicleUsed.OdometerEnd,
                           RegistrationNationCode = vehicleUsed.RegistrationNationCode,
                           VehicleIdentificationEntityId = vehicleUsed.VehicleIdentificationId <= 0 ? ((int?)null) : vehicleUsed.VehicleIdentificationId,
                           DriverCardEntityId = vehicleUsed.DriverCardId,
                           DriverTachographChartEntityId = vehicleUsed.DriverTachographChartId,
                           Source = (int)vehicleUsed.Source,
                           DistanceFromTachographChart = vehicleUsed.DistanceFromTachographChart
                       };
        }

        /// <summary>
        /// Converts a collection of <see cref="VehiclesUsed"/> to a collection of database entities.
        /// </summary>
        /// <param name="vehiclesUsed">Object to be converted.</param>
        /// <returns>Collection of converted <see cref="VehiclesUsedEntity"/> objects.</returns>
        public static List<VehiclesUsedEntity> ConvertToEntity(this List<VehiclesUsed> vehiclesUsed)
        {
            // The output keeps the order and count of the input list.
            return vehiclesUsed.ConvertAll(x => x.ConvertToEntity());
        }

        /// <summary>
        /// Converts a database entity of <see cref="VehiclesUsed"/> to a BusinessObject.
        /// </summary>
        /// <param name="entity">Traveled distances of a vehicle using by a driver.</param>
        /// <returns>Converted <see cref="VehiclesUsed"/> object.</returns>
        public static VehiclesUsed ConvertToBusinessObject(this VehiclesUsedEntity entity)
        {
            // The vehicle identification and driver card id are not set here; they are set below
            // through the setters that also record the related objects.
            var converted =
                new VehiclesUsed
                {
                    VehicleUsedId = entity.VehiclesUsedEntityId,
                    StartTime = entity.StartTime,
                    EndTime = entity.EndTime,
                    OdometerBegin = entity.OdometerBegin,
                    OdometerEnd = entity.OdometerEnd,
                    RegistrationNationCode = entity.RegistrationNationCode,
                    DriverTachographChartId = entity.DriverTachographChartEntityId,
                    Source = (VehiclesUsedSource)entity.Source,
                    DistanceFromTachographChart = entity.DistanceFromTachographChart,
                 };

            // An entity with no vehicle id gets 0, the same value that is written back as null
            // when converting to an entity.
            converted.SetRelatedVehicleIdentification(
                entity.VehicleIdentification.GetVehicleRegistrationNumber(),
                entity.VehicleIdentificationEntityId ?? 0);
            // DriverCard must be loaded with the entity, or reading its card number throws.
            converted.SetRelatedDriver(
                new DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode),
                entity.DriverCardEntityId);

            // Times read from a tachograph chart are taken as Central European local time and
            // moved to UTC, so they match the times from other sources.
            if (converted.Source == VehiclesUsedSource.TachographChartInLocal)
            {
                converted.StartTime = converted.StartTime.ConvertToUniversalTime();
                converted.EndTime = converted.EndTime.ConvertToUniversalTime();
            }

            return converted;
        }

        /// <summary>
        /// Converts a list of database entity of <see cref="VehiclesUsed"/> to a list of BusinessObjects.
        /// </summary>
        /// <param name="entities">Collection of traveled distances of a vehicle using by a driver.</param>
        /// <returns>Converted collection of <see cref="VehiclesUsed"/> object.</returns>
        public static List<VehiclesUsed> ConvertToBusinessObject(this List<VehiclesUsedEntity> entities)
        {
            // The order of the entities is kept; each one needs its DriverCard loaded.
            return entities.ConvertAll(x => x.ConvertToBusinessObject());
        }
    }
}
