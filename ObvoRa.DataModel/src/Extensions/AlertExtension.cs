namespace ObvoRa.DataModel.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataModel.Containers.Alerts;
    using ObvoRa.DataModel.Containers.Driver;

    /// <summary>
    /// Provides extension on <see cref="Alert"/> and subclasses objects.
    /// </summary>
    public static class AlertExtension
    {
        /// <summary>
        /// Converts a <see cref="Alert"/> to a database entity.
        /// </summary>
        /// <param name="alert">Alert to be converted.</param>
        /// <returns>Converted <see cref="AlertEntity"/> object.</returns>
        public static AlertEntity ConvertToEntity(this Alert alert)
        {
            // Only the alert's own fields are stored; the driver or vehicle link is kept in
            // separate link entities.
            int alertId = alert.AlertId;
            return new AlertEntity
                       {
                           AlertEntityId = alertId,
                           EventTime = alert.EventTime,
                           RemindTime = alert.RemindTime,
                           NotRemindAnymore = alert.NotRemindAnymore ? 1 : 0,
                           AlertType = alert.Type.ConvertToEntityAlertType(),
                           AlertText = alert.Text
                       };
        }

        /// <summary>
        /// Converts a database entity <see cref="AlertEntity"/> to a BusinessObject.
        /// </summary>
        /// <typeparam name="T">Should inherit from <see cref="Alert"/></typeparam>
        /// <param name="alertEntity">Entity to be converted.</param>
        /// <returns>Converted <see cref="Alert"/> object.</returns>
        public static T ConvertToBusinessObject<T>(this AlertEntity alertEntity)
            where T : Alert, new()
        {
            // The new() constraint lets one mapping serve both driver and vehicle alerts; the link
            // is set by the caller.
            return new T
                       {
                           AlertId = alertEntity.AlertEntityId,
                           EventTime = alertEntity.EventTime,
                           RemindTime = alertEntity.RemindTime,
                           NotRemindAnymore = alertEntity.NotRemindAnymore != 0,
                           Type = ConvertToAlertType(alertEntity.AlertType),
                           Text = alertEntity.AlertText
                       };
        }

        /// <summary>
        /// Converts a database entity alert type to a <see cref="AlertType"/>.
        /// </summary>
        /// <param name="entityAlertType">Alert entity type.</param>
        /// <returns>Converted to <see cref="AlertType" /> type.</returns>
        public static AlertType ConvertToAlertType(int entityAlertType)
        {
            // The int is cast without a check, so an unknown stored number still gives an
            // AlertType value.
            return (AlertType)entityAlertType;
        }

        /// <summary>
        /// Converts a <see cref="AlertType"/> to a database entity.
        /// </summary>
        /// <param name="alertType">Alert type to be converted.</param>
        /// <returns>Converted Database entity.</returns>
        public static int ConvertToEntityAlertType(this AlertType alertType)
        {
            // Alert types are stored by number, so changing enum member values breaks stored
            // alerts.
            return (int)alertType;
        }

        /// <summary>
        /// Converts a database entity <see cref="AlertEntity"/> to a BusinessObject.
        /// </summary>
        /// <param name="alertEntity">Object to be converted.</param>
        /// <returns>Converted <see cref="DriverRelatedAlert"/> object.</returns>
        public static DriverRelatedAlert ConvertToBusinessObject(this AlertToDriverCardEntity alertEntity)
        {
            // Alert and DriverCard must be loaded with the link entity, or reading them throws.
            var convertedAlert = alertEntity.Alert.ConvertToBusinessObject<DriverRelatedAlert>();
            var driverCardNumber = new DriverCardNumber(alertEntity.DriverCard.CardNumber, alertEntity.DriverCard.CardIssuingNationCode);
            int driverCardId = alertEntity.DriverCardEntityId;

            // A card with no driver leaves AlertObject as it is; the card number is still set
            // below.
            if (alertEntity.DriverCard.Driver != null)
            {
                convertedAlert.AlertObject = alertEntity.DriverCard.Driver.ConvertToBusinessObject().FullName;
            }

            convertedAlert.SetRelatedDriver(driverCardNumber, driverCardId);
            return convertedAlert;
        }

        /// <summary>
        /// Converts a database entity <see cref="AlertEntity"/> to a BusinessObject.
        /// </summary>
        /// <param name="alertEntity">Object to be converted.</param>
        /// <returns>Converted <see cref="VehicleRelatedAlert"/> object.</returns>
        public static VehicleRelatedAlert ConvertToBusinessObject(this AlertToVehicleIdentificationEntity alertEntity)
        {
            var convertedAlert = alertEntity.Alert.ConvertToBusinessObject<VehicleRelatedAlert>();

            var vehicleRegistrationNumber = alertEntity.VehicleIdentification.GetVehicleRegistrationNumber();
            int vehicleRegistrationNumberId = alertEntity.VehicleIdentificationEntityId;

            // With no registration number AlertObject stays unset, but the related vehicle is
            // still set with the null value.
            if (vehicleRegistrationNumber != null)
            {
                convertedAlert.AlertObject = vehicleRegistrationNumber.AliasOfRegistrationNumber;
            }

            convertedAlert.SetRelatedVehicleIdentification(vehicleRegistrationNumber, vehicleRegistrationNumberId);

            return convertedAlert;
        }

        /// <summary>
        /// Converts a database entity <see cref="AlertEntity"/> to a BusinessObject.
        /// </summary>
        /// <param name="alertEntities">Objects to be converted.</param>
        /// <returns>Converted <see cref="Alert"/> objects.</returns>
        public static List<DriverRelatedAlert> ConvertToBusinessObject(this List<AlertToDriverCardEntity> alertEntities)
        {
            // The order of the input list is kept.
            return alertEntities.Select(i => i.ConvertToBusinessObject()).ToList();
        }

        /// <summary>
        /// Converts a database entity <see cref="AlertEntity"/> to a BusinessObject.
        /// </summary>
        /// <param name="alertEntities">Objects to be converted.</param>
        /// <returns>Converted <see cref="VehicleRelatedAlert"/> objects.</returns>
        public static List<VehicleRelatedAlert> ConvertToBusinessObject(this List<AlertToVehicleIdentificationEntity> alertEntities)
        {
            // The order of the input list is kept.
            return alertEntities.Select(i => i.ConvertToBusinessObject()).ToList();
        }
    }
}
