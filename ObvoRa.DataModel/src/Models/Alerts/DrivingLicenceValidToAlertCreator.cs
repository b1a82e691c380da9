/*
 * Builds an alert for the date until which a driver's driving licence is valid, timed at that date
 * in universal time.
 */
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Extensions;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class DrivingLicenceValidToAlertCreator : IDriverAlertCreator
    {

        public AlertType AlertTypeSupported
        {
            get { return AlertType.DrivingLicenceValidToAlert; }
        }

        public Alert CreateAlert(Containers.Driver.Driver alertsObject)
        {
            // Inactive drivers and drivers without a licence expiry date get no alert. This guard
            // is what lets GetAlertText read DrivingLicenceValidTo.Value when it is called from
            // here.
            if (alertsObject.IsActive == false || alertsObject.DrivingLicenceValidTo.HasValue == false)
            {
                return null;
            }

            var eventTime = alertsObject.DrivingLicenceValidTo.Value.ConvertToUniversalTime();

            var alert = new DriverRelatedAlert
            {
                EventTime = eventTime,
                Type = AlertTypeSupported,
                Text = GetAlertText(alertsObject),
                AlertObject = alertsObject.FullName
            };
            // The related driver is set from the driver's own CardNumber and the id of its last
            // valid driver card.
            alert.SetRelatedDriver(alertsObject.CardNumber, alertsObject.LastValidDriverCard.DriverCardId);
            return alert;
        }

        public string GetAlertText(Containers.Driver.Driver driver)
        {
            var date = driver.DrivingLicenceValidTo.Value.Date.ToShortDateString();
            return string.Format(Resources.DrivingLicenceValidToAlert, date);
        }
    }
}
