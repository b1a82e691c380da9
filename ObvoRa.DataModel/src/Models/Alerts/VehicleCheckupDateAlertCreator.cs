/*
 * Builds an alert for a vehicle's checkup date, timed at that date in universal time. Its text
 * names the date and the registration alias of the vehicle's last identification.
 */
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class VehicleCheckupDateAlertCreator : IVehicleAlertCreator
    {
        public AlertType AlertTypeSupported
        {
            get { return AlertType.VehicleCheckupDateAlert; }
        }

        public Alert CreateAlert(Vehicle vehicle)
        {
            var vehicleidentification = vehicle.LastVehicleIdentification;
            if (vehicleidentification == null || vehicle.CheckupDate == null || vehicle.IsActive == false)
            {
                return null;
            }

            var alertEvenTime = vehicle.CheckupDate.Value.ConvertToUniversalTime();

            // A sold vehicle whose checkup falls after its sale date gets no alert. The comparison
            // uses the stored dates, not the converted time. With no sale date, a dated checkup on
            // an active, identified vehicle always produces an alert.
            if (vehicle.SaleDate != null && vehicle.CheckupDate > vehicle.SaleDate)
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

            // The universal event time is converted back to local time before the date part is
            // taken for the text.
            var date = eventTime.ConvertToLocalTime().Date.ToShortDateString();
            return string.Format(Resources.AlertMessageCheckupDate, date, vehicleIdentification.RegistrationNumber.AliasOfRegistrationNumber);
        }
    }
}
