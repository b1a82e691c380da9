/*
 * Builds a calibration alert from the next calibration date on a vehicle's last identification.
 * The alert time is that date, and the localized text names it and the registration alias.
 * Inactive vehicles, vehicles without the date, and vehicles sold before it fall due get no alert.
 */
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.Localization.Properties;
using System;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class VehicleCalibrationAlertCreator : IVehicleAlertCreator
    {
        public AlertType AlertTypeSupported => AlertType.VehicleCalibrationAlert;

        public Alert CreateAlert(Vehicle vehicle)
        {
            var vehicleIdentification = vehicle.LastVehicleIdentification;

            if (vehicleIdentification?.NextCalibrationDate == null || !vehicle.IsActive)
                return null;

            var eventTime = vehicleIdentification.NextCalibrationDate.Value;

            // The check is strict and uses the stored value without local-time conversion, so a
            // calibration date equal to the sale date still produces an alert.
            if (vehicle.SaleDate != null && vehicleIdentification.NextCalibrationDate > vehicle.SaleDate)
                return null;

            var alert = new VehicleRelatedAlert
            {
                EventTime = eventTime,
                Type = AlertTypeSupported,
                Text = GetAlertText(vehicle, eventTime),
                AlertObject = vehicle.RegistrationNumber.AliasOfRegistrationNumber           
            };

            // The identification's registration number recorded here is what VehicleAlertModel
            // later uses to find this alert among stored ones.
            alert.SetRelatedVehicleIdentification(vehicleIdentification.RegistrationNumber, vehicleIdentification.VehicleIdentificationId);

            return alert;
        }

        public string GetAlertText(Vehicle vehicle, DateTime eventTime)
        {
            var vehicleIdentification = vehicle.LastVehicleIdentification;
            // The date is taken after conversion to local time, so the day shown can differ from
            // the day of the stored value.
            var nextCalibrationTime = eventTime.ConvertToLocalTime().Date.ToShortDateString();
            var text = string.Format(Resources.AlertMessageVehicleCalibration, nextCalibrationTime, vehicleIdentification.RegistrationNumber.AliasOfRegistrationNumber);

            return text;
        }
    }
}
