/*
 * Builds the reminder to download a driver card. Its event time is the last card download plus a
 * fixed 28 days. Returns null for an inactive driver, or when there is no last valid card, no
 * DriverId, no download date, or a download date source marked Unknown. The alert text shows the
 * due date as a local date with the card number.
 */
using System;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class DriverCardReadingAlertCreator : IDriverAlertCreator
    {
        /// <summary>
        /// A fixed period of 28 whole days with no hours, minutes or seconds.
        /// </summary>
        public static readonly TimeSpan DriverCardDownloadMinimalPeriod = new TimeSpan(28,0,0,0);

        public AlertType AlertTypeSupported
        {
            get { return AlertType.DriverCardReadingAlert; }
        }

        public Alert CreateAlert(Driver driver)
        {
            var driverCard = driver.LastValidDriverCard;
            // A download date of unknown source counts the same as no download, so no reminder is
            // made from it.
            if (!driver.IsActive || driverCard == null || driver.DriverId == null || driverCard.CardDownloadDate == null || driverCard.CardDownloadDate.DateSource == DriverCardDownload.DownloadDateSource.Unknown)
            {
                return null;
            }
            DateTime eventTime = GetNextCardDownloadEventTime(driverCard.CardDownloadDate);
            var alert = new DriverRelatedAlert
            {
                EventTime = eventTime,
                Type = AlertTypeSupported,
                Text = GetAlertText(driver, eventTime),
                AlertObject = driver.FullName,
                DriverId = driver.DriverId.Value
            };
            alert.SetRelatedDriver(driverCard.CardNumber, driverCard.DriverCardId);
            return alert;
        }

        public DateTime GetNextCardDownloadEventTime(DriverCardDownload cardDownloadDate)
        {
            // Example: a download at day 0, 09:00 gives an event time at day 28, 09:00, with the
            // time of day kept.
            return cardDownloadDate.DownloadDate + DriverCardDownloadMinimalPeriod;
        }

        public string GetAlertText(Driver driver, DateTime eventTime)
        {
            var driverCard = driver.LastValidDriverCard;
            // Only the local date of the event is shown, so the time of day is dropped from the
            // text.
            var expirationDate = eventTime.ConvertToLocalTime().Date.ToShortDateString();
            return string.Format(Localization.Properties.Resources.AlertMessageDriverCardDownload, expirationDate, driverCard.CardNumber.Value);
        }
    }
}
