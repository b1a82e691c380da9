using System;

namespace ObvoRa.DataModel.Trips
{
    /// <summary>
    /// Returns an empty string on success, so callers test for emptiness rather than null.
    /// </summary>
    public interface ITripExchangeRateDownloader
    {
        /// <summary>
        /// Sets TripDocument.exchangerate field with new exchange rate fetched from the internet, or from TripConfiguration, depending on the configuration
        /// last update date, and the https availability. Documents are updated in the UnitOfWork with defined conditions.
        /// </summary>
        /// <returns>Error message (string.Empty if none)</returns>
        string FetchExchangeRates(Trip trip);

        /// <summary>
        /// Null means no forced date is in effect.
        /// </summary>
        DateTime? ForcedExchangeRateDate { get; }
    }
}
