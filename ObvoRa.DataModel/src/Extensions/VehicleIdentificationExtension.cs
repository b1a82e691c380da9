/*
 * Maps a vehicle's identification record, which holds registration number, country code,
 * tachograph and calibration dates, between the business object and the entity. A registration
 * number is split into three entity columns: normalized value, raw value and an optional alias. It
 * is reassembled from those columns on the way back, either in ConvertToBusinessObject or in
 * GetVehicleRegistrationNumber, which the out-of-scope and place conversions call. A list overload
 * maps each entity in turn.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// Defines the <see cref="VehicleIdentificationExtension" />
    /// </summary>
    public static class VehicleIdentificationExtension
    {
        /// <summary>
        /// The ConvertToEntity
        /// </summary>
        /// <param name="businessObject">The businessObject<see cref="Containers.Vehicle.VehicleIdentification"/></param>
        /// <param name="vehicleEntityId">The vehicleEntityId<see cref="int"/></param>
        /// <returns>The <see cref="VehicleIdentificationEntity"/></returns>
        public static VehicleIdentificationEntity ConvertToEntity(this Containers.Vehicle.VehicleIdentification businessObject, int vehicleEntityId)
        {
            // The business object supplies its own identification id, while the owning vehicle's
            // id comes from the caller as vehicleEntityId.
            var vehicleIdentificationEntityId = businessObject.VehicleIdentificationId;

            // RegistrationNumber is dereferenced three times, so a business object with a null
            // number throws here. The alias is written only when IsAliasOfRegistrationNumberSet is
            // true, and otherwise the column is null. PreviousDownloadDate maps to
            // PreviousDownloadTime. Created is not written, though the reverse conversion reads it
            // from the entity.
            return new VehicleIdentificationEntity
            {
                VehicleIdentificationEntityId = vehicleIdentificationEntityId,
                VehicleEntityId = vehicleEntityId,
                RegistrationNumber = businessObject.RegistrationNumber.Value,
                RegistrationCountryCode = businessObject.RegistrationCountryCode,
                NotNormalizedRegistrationNumber = businessObject.RegistrationNumber.NotNormalizedValue,
                AliasOfRegistrationNumber = businessObject.RegistrationNumber.IsAliasOfRegistrationNumberSet ? businessObject.RegistrationNumber.AliasOfRegistrationNumber : null,
                EquipmentCurrentDateTime = businessObject.EquipmentCurrentDateTime,
                CalibrationDate = businessObject.CalibrationDate,
                NextCalibrationDate = businessObject.NextCalibrationDate,
                PreviousDownloadTime = businessObject.PreviousDownloadDate,
                TachographManufacturer = businessObject.TachographManufacturer,
                TachographGeneration = businessObject.TachographGeneration
            };
        }

        /// <summary>
        /// The ConvertToBusinessObject
        /// </summary>
        /// <param name="entity">The entity<see cref="VehicleIdentificationEntity"/></param>
        /// <returns>The <see cref="Containers.Vehicle.VehicleIdentification"/></returns>
        public static Containers.Vehicle.VehicleIdentification ConvertToBusinessObject(this VehicleIdentificationEntity entity)
            => new Containers.Vehicle.VehicleIdentification
            {
                VehicleIdentificationId = entity.VehicleIdentificationEntityId,
                RegistrationNumber = new Containers.Vehicle.VehicleRegistrationNumber(
                      entity.RegistrationNumber,
                      entity.NotNormalizedRegistrationNumber,
                      entity.AliasOfRegistrationNumber
                ),
                RegistrationCountryCode = entity.RegistrationCountryCode,
                EquipmentCurrentDateTime = entity.EquipmentCurrentDateTime,
                CalibrationDate = entity.CalibrationDate,
                NextCalibrationDate = entity.NextCalibrationDate,
                PreviousDownloadDate = entity.PreviousDownloadTime,
                TachographManufacturer = entity.TachographManufacturer,
                TachographGeneration = entity.TachographGeneration,
                Created = entity.Created
            };

        /// <summary>
        /// The ConvertToBusinessObject
        /// </summary>
        /// <param name="enties">The enties<see cref="List{VehicleIdentificationEntity}"/></param>
        /// <returns>The <see cref="IEnumerable{Containers.Vehicle.VehicleIdentification}"/></returns>
        public static IEnumerable<Containers.Vehicle.VehicleIdentification> ConvertToBusinessObject(this List<VehicleIdentificationEntity> enties)
            => enties.Select(entity => entity.ConvertToBusinessObject());

        /// <summary>
        /// The GetVehicleRegistrationNumber
        /// </summary>
        /// <param name="entity">The entity<see cref="VehicleIdentificationEntity"/></param>
        /// <returns>The <see cref="Containers.Vehicle.VehicleRegistrationNumber"/></returns>
        public static Containers.Vehicle.VehicleRegistrationNumber GetVehicleRegistrationNumber(this VehicleIdentificationEntity entity)
        {
            // Unlike ConvertToBusinessObject, this tolerates a missing entity. Callers passing an
            // unloaded VehicleIdentification navigation get a null number instead of an exception.
            if (entity == null)
            {
                return null;
            }

            // Uses the same three columns, in the same order, as ConvertToBusinessObject, so both
            // paths build equal registration numbers from one entity.
            return new Containers.Vehicle.VehicleRegistrationNumber(
                entity.RegistrationNumber,
                entity.NotNormalizedRegistrationNumber,
                entity.AliasOfRegistrationNumber);
        }
    }
}
