/*
 * Extension method that moves a driver card's recorded download date forward to the date parsed
 * from the card file's name, and marks the file name as the date's source.
 */
using ObvoRa.DataModel.Containers.Driver;
using System;

namespace ObvoRa.DataModel.Models.CardReading
{
    public static class DriverCardActualize
    {
        public static void ActualizeDownloadDateWithFileNameBasedDateIfNecessary(this DriverCardDetails driverCard, string filename)
        {
            if (driverCard == null)
            {
                return;
            }

            var fileDownloadDateParser = new DriverCardFileNameParser();
            DateTime? filenameBasedDate = fileDownloadDateParser.ParseLastCardDownloadDate(filename);
            // Only a strictly later date replaces the stored one. A name date one day after the
            // stored date wins, while an equal or earlier date, or no parsed value, leaves the
            // card unchanged.
            if (filenameBasedDate.HasValue && filenameBasedDate.Value > driverCard.CardDownloadDate.DownloadDate)
            {
                driverCard.CardDownloadDate.DownloadDate = filenameBasedDate.Value;
                driverCard.CardDownloadDate.DateSource = DriverCardDownload.DownloadDateSource.DriverCardFileName;
            }
        }
    }
}
