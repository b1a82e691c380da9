/*
 * Downloads a news feed over HTTP and turns its RSS items into Feed objects. GetFeedsAsync first
 * checks for a network connection, then fetches the address from the NewsFeedUrl app setting or a
 * built-in fallback, and hands the text to ParseRssFile. It returns null when offline, on any
 * status other than 200, or on any exception, including malformed XML. A feed with no items gives
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Xml;

namespace ObvoRa.DataModel.Services.Rss
{
    public class RssFeedReader : IRssFeedReader
    {
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        private bool IsConnected()
        {
            int desc;
            // wininet.dll exists only on Windows; elsewhere the system's own "any network up" answers.
            try { return InternetGetConnectedState(out desc, 0); }
            catch (DllNotFoundException) { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable(); }
        }

        public async Task<List<Feed>> GetFeedsAsync()
        {
            try
            {
                if (!this.IsConnected())
                {
                    return null;
                }

                using (var client = new HttpClient())
                {
                    var response = await client.GetAsync(System.Configuration.ConfigurationManager.AppSettings["NewsFeedUrl"] ?? "http://news-feed.example/feed.xml");
                    // Only 200 counts; any other status, even another success code, gives null.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        return null;
                    }

                    var content = await response.Content.ReadAsStringAsync();
                    using (StringReader sr = new StringReader(content))
                    {
                        return this.ParseRssFile(sr);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private List<Feed> ParseRssFile(TextReader xmlReader)
        {
            List<Feed> result = new List<Feed>();

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities that the feed refers to are not
            // fetched.
            doc.XmlResolver = null;
            doc.Load(xmlReader);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            // Without this prefix, the content:encoded lookup below would throw, and the catch in
            // GetFeedsAsync would turn the whole read into null.
            nsmgr.AddNamespace("content", "http://purl.org/rss/1.0/modules/content/");

            // The path is relative to the document, so only item elements under a root rss
            // element's channel are taken; other formats give an empty list.
            XmlNodeList feeds = doc.SelectNodes("rss/channel/item");

            foreach (XmlNode feed in feeds)
            {
                DateTime publishedDate;

                // A missing pubDate passes null, which TryParse rejects; missing or unreadable
                // dates become DateTime.MinValue.
                if (!DateTime.TryParse(feed.SelectSingleNode("pubDate")?.InnerText, out publishedDate))
                {
                    publishedDate = DateTime.MinValue;
                }

                // Description comes from content:encoded, not from the description element, and
                // missing nodes give empty strings.
                Feed f = new Feed()
                {
                    Title = feed.SelectSingleNode("title")?.InnerText ?? string.Empty,
                    Description = feed.SelectSingleNode("content:encoded", nsmgr)?.InnerText ?? string.Empty,
                    UpdatedDate = publishedDate,
                };
                result.Add(f);
            }

            return result;
        }
    }
}
