/*
 * Builds a vehicle-card download alert due 90 days after the equipment date-time on the vehicle's
 * last identification. The localized text gives that due date and the registration alias. Inactive
 * vehicles, vehicles without that date-time, and vehicles sold before the due time get no alert.
 */
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.Localization.Properties;
using System;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class VehicleCardReadingAlertCreator : IVehicleAlertCreator
    {
        /// <summary>
        /// A fixed 90-day period; every due date computed by GetNextCardDownloadEventTime moves
        /// with this value.
        /// </summary>
        public static readonly TimeSpan VehicleCardDownloadMinimalPeriod = new TimeSpan(90, 0, 0, 0);
        public AlertType AlertTypeSupported => AlertType.VehicleCardReadingAlert;

        public Alert CreateAlert(Vehicle vehicle)
        {
            var vehicleIdentification = vehicle.LastVehicleIdentification;

            if (vehicleIdentification?.EquipmentCurrentDateTime == null || !vehicle.IsActive)
                return null;

            var eventTime = GetNextCardDownloadEventTime(vehicleIdentification.EquipmentCurrentDateTime.Value);

            // Only the due time is converted to local time before the strict comparison, so a due
            // time equal to the sale date still yields an alert.
            if (vehicle.SaleDate != null && eventTime.ConvertToLocalTime() > vehicle.SaleDate)
                return null;

            var alert = new VehicleRelatedAlert
            {
                EventTime = eventTime,
                Type = AlertTypeSupported,
                Text = GetAlertText(vehicle, eventTime),
                AlertObject = vehicle.RegistrationNumber.AliasOfRegistrationNumber  
            };

            alert.SetRelatedVehicleIdentification(vehicleIdentification.RegistrationNumber, vehicleIdentification.VehicleIdentificationId);
            return alert;
        }

        public DateTime GetNextCardDownloadEventTime(DateTime cardDownloadDate)
        {
            // Plain addition with no time-zone change: an equipment time at noon gives a due time
            // at noon 90 days later.
            return cardDownloadDate + VehicleCardDownloadMinimalPeriod;
        }

        public string GetAlertText(Vehicle vehicle, DateTime eventTime)
        {
            var vehicleIdentification = vehicle.LastVehicleIdentification;
            // Despite the variable name, this holds the card download due date, shown as a local
            // short date.
            var nextCalibrationDate = eventTime.ConvertToLocalTime().Date.ToShortDateString();
            var text = string.Format(Resources.AlertMessageVehicleCardDownload, nextCalibrationDate, vehicleIdentification.RegistrationNumber.AliasOfRegistrationNumber);

            return text;
        }
    }
}
