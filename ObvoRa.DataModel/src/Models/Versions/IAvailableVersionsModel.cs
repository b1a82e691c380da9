/*
 * Exposes the application version, fetches feeds of the same List of Feed type that IRssFeedReader
 * returns, and asks asynchronously whether the version is the latest.
 */
using ObvoRa.DataModel.Services.Rss;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObvoRa.DataModel.Models.Versions
{
    public interface IAvailableVersionsModel
    {
        string ApplicationVersion { get; }

        Task<List<Feed>> FetchFeedsAsync(bool refresh = false);

        Task<bool> IsLatestVersion();
    }
}
