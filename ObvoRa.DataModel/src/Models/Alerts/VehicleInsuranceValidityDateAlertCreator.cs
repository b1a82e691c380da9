/*
 * Builds an alert for the date until which a vehicle's insurance is valid, skipping inactive,
 * unidentified, undated and already-sold cases. The alert is timed at that date in universal time,
 * and its text shows the local date with the registration alias of the vehicle's last
 * identification.
 */
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class VehicleInsuranceValidityDateAlertCreator : IVehicleAlertCreator
    {
        public AlertType AlertTypeSupported
        {
            get { return AlertType.VehicleInsuranceValidityDateAlert; }
        }

        public Alert CreateAlert(Vehicle vehicle)
        {
            var vehicleidentification = vehicle.LastVehicleIdentification;
            // A vehicle without a last identification, or an inactive vehicle, gets no insurance
            // alert.
            if (vehicleidentification == null || vehicle.IsActive == false)
            {
                return null;
            }

            // A vehicle with no insurance validity date has nothing to alert on.
            if (vehicle.InsuranceValidityDate == null)
            {
                return null;
            }

            var alertEvenTime = vehicle.InsuranceValidityDate.Value.ConvertToUniversalTime();

            // A sold vehicle whose insurance stays valid past its sale date raises no alert. For
            // example, a vehicle sold before its insurance runs out is skipped, while one whose
            // insurance ended before the sale still gets an alert.
            if (vehicle.SaleDate != null && vehicle.InsuranceValidityDate > vehicle.SaleDate)
            {
                return null;
            }

            var alert = new VehicleRelatedAlert
            {
                EventTime = alertEvenTime,
                Type = AlertTypeSupported,
                Text = GetAlertText(vehicle, alertEvenTime),
                AlertObject = vehicle.RegistrationNumber.AliasOfRegistrationNumber
            };
            alert.SetRelatedVehicleIdentification(vehicleidentification.RegistrationNumber, vehicleidentification.VehicleIdentificationId);
            return alert;
        }

        public string GetAlertText(Vehicle vehicle, System.DateTime eventTime)
        {
            var vehicleIdentification = vehicle.LastVehicleIdentification;

            var date = eventTime.ConvertToLocalTime().Date.ToShortDateString();
            return string.Format(Resources.AlertMessageInsuranceValidityDate, date, vehicleIdentification.RegistrationNumber.AliasOfRegistrationNumber);
        }
    }
}
