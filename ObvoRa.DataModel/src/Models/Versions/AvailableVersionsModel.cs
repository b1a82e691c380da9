/*
 * Reports the running application's version and checks it against the newest entry of the update
 * RSS feed. Feeds are fetched once and cached. IsLatestVersion reads a version number out of the
 * first feed's title and compares it with VersionComparer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Caliburn.Micro;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Services.Rss;

namespace ObvoRa.DataModel.Models.Versions
{
    public class AvailableVersionsModel : PropertyChangedBase, IAvailableVersionsModel
    {
        private List<Feed> _feeds;
        private bool _isFetched;
        private readonly IRssFeedReader _rssFeedReader;
        private string _applicationVersion;

        public AvailableVersionsModel(IRssFeedReader rssFeedReader)
        {
            _rssFeedReader = rssFeedReader;
        }

        public string ApplicationVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_applicationVersion))
                {
                    // Computed once; falls back to the executing assembly when there is no entry
                    // assembly.
                    _applicationVersion = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.Format();
                }
                return _applicationVersion;
            }
        }

        public async Task<List<Feed>> FetchFeedsAsync(bool refresh = false)
        {
            // Cached feeds are returned unless refresh is true.
            if (_isFetched && !refresh)
            {
                return _feeds;
            }

            // Set before the await, so a call made while the fetch is pending, or after it has
            // thrown, returns the previous _feeds, which may be null.
            _isFetched = true;

            _feeds = await _rssFeedReader.GetFeedsAsync();

            return _feeds;
        }

        /// <summary>
        /// true, when the application version is equal to or greater than the version of the latest published update.
        /// </summary>
        public async Task<bool> IsLatestVersion()
        {
            // Only the first feed counts; a null or empty list yields false.
            var feed = (await FetchFeedsAsync())?.FirstOrDefault();

            if (feed == null)
                return false;

            int index = feed.Title.ToLower().IndexOf("aktualizacja");

            if (index != -1)
            {
                // 12 is the length of "aktualizacja", so this takes the text after the keyword and
                // then cuts it at the first "(". For example, the title "Aktualizacja 2.3.1 (x)"
                // gives "2.3.1"; the match is case-insensitive because the title was lower-cased.
                var feedVersion = feed.Title.Substring(index + 12).Trim();
                if (!string.IsNullOrEmpty(feedVersion))
                {
                    index = feedVersion.IndexOf("(");
                    if (index != -1)
                    {
                        feedVersion = feedVersion.Substring(0, index).Trim();
                    }
                }

                var curAppVersion = ApplicationVersion;

                // True when the app version is equal or greater; if the title had nothing after
                // the keyword, the empty feed version makes any non-empty app version Greater.
                return (VersionComparer.Compare(curAppVersion, feedVersion) == VersionCompareResult.Equal ||
                        VersionComparer.Compare(curAppVersion, feedVersion) == VersionCompareResult.Greater);
            }

            return false;
        }
    }
}
