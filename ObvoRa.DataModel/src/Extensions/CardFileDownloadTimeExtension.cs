using System;
using ObvoRa.DataModel.Containers.CardReading;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// Provides extension to calculate the period between downloads of a card file.
    /// </summary>
    public static class CardFileDownloadTimeExtension
    {
        /// <summary>
        /// Calculates the period between the previous and the current download of a card file.
        /// </summary>
        /// <param name="cardFile">CardFile from where to extract the time
        /// lapse from last downloading.</param>
        /// <returns>The period since the previous download, zero if it would be negative,
        /// or null if one of the download times is missing.</returns>
        public static TimeSpan? GetPreviousDownloadTimePeriod(this CardFile cardFile)
        {
            // Without both download times there is no period, so null is returned rather than
            // zero.
            if (!cardFile.DownloadTime.HasValue
                || !cardFile.PreviousDownloadTime.HasValue)
            {
                return null;
            }

            // GetPreviousDownloadTimePeriod() doesn't need to be extended to UTC as it is a time lapse timespan.
            var difference = cardFile.DownloadTime.Value - cardFile.PreviousDownloadTime.Value;

            // If the previous download is recorded after the current one, zero is returned instead
            // of a negative period.
            if (difference < TimeSpan.Zero)
            {
                return TimeSpan.Zero;
            }

            return difference;
        }
    }
}
