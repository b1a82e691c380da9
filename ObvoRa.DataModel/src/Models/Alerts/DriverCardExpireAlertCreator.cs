/*
 * Builds a card expiry alert for a driver. Its event time is the CardValidTo of the last valid
 * card, and it is linked to that card's number and id. Returns null for inactive drivers, drivers
 * without a last valid card, or drivers without a DriverId.
 */
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class DriverCardExpireAlertCreator:IDriverAlertCreator
    {
        public AlertType AlertTypeSupported
        {
            get { return AlertType.DriverCardExpireAlert; }
        }

        public Alert CreateAlert(Driver driver)
        {
            var driverCard = driver.LastValidDriverCard;
            // These checks also guard GetAlertText and the DriverId.Value read below, which rely
            // on the card and the id being present.
            if (!driver.IsActive || driverCard == null || driver.DriverId == null)
            {
                return null;
            }
            var alert = new DriverRelatedAlert
            {
                EventTime = driverCard.CardValidTo,
                Type = AlertTypeSupported,
                Text = GetAlertText(driver),
                AlertObject = driver.FullName,
                DriverId = driver.DriverId.Value
            };
            alert.SetRelatedDriver(driverCard.CardNumber, driverCard.DriverCardId);
            return alert;
        }

        public string GetAlertText(Driver driver)
        {
            var driverCard = driver.LastValidDriverCard;
            // The expiry time is turned into local time, and only its date part is shown in short
            // date format. The card must not be null, because no null check happens here.
            var expirationDate = driverCard.CardValidTo.ConvertToLocalTime().Date.ToShortDateString();
            var cardNumberValue = driverCard.CardNumber.Value;
            var driverName = driver.FullName;
            return string.Format(Localization.Properties.Resources.AlertMessageDriverCardExpire, expirationDate, cardNumberValue, driverName);
        }
    }
}
