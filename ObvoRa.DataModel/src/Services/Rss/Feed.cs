/*
 * Holds one news item; the reader fills UpdatedDate from pubDate and sets no PublishedDate.
 */
using System;

namespace ObvoRa.DataModel.Services.Rss
{
    public class Feed
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime PublishedDate { get; set; }
        public DateTime UpdatedDate { get; set; }
    }
}
