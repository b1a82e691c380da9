/*
 * Compares two feed lists by title and description and ignores the dates.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Services.Rss
{
    public static class FeedExtenstions
    {
        public static bool IsEqual(this List<Feed> originalList, List<Feed> newList)
        {
            // A null on either side, including both, gives false, and so do different counts.
            if (originalList != null && newList != null && originalList.Count == newList.Count)
            {
                foreach (var originalFeed in originalList)
                {
                    // Each original item needs some match in the new list, but matches may repeat:
                    // [A, A] against [A, B] returns true.
                    var feed = newList.FirstOrDefault(n => n.Title == originalFeed.Title && n.Description == originalFeed.Description);
                    if (feed == null)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
    }
}
