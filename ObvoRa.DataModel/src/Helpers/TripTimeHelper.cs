/*
 * Formats a trip duration as day, hour and minute parts such as "1d 2h 5m", either always showing
 * all three parts or leaving out the zero ones.
 */
using System;
using System.Text;

using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Helpers
{
    public static class TripTimeHelper
    {
        public static string ConvertTripTimeSpan(TimeSpan value, bool showEmptyValues)
        {
            // With empty values hidden, a span of exactly zero returns "0". A span shorter than a
            // minute still gets past this check and yields an empty string, and negative parts are
            // never shown.
            if (!showEmptyValues)
            {
                if (value.TotalHours.Equals(0))
                {
                    return "0";
                }
            }
            StringBuilder stringBuilder = new StringBuilder();
            // Every part except minutes ends with a space, so 2h 0m with empty values hidden gives
            // "2h " with a trailing space; whole days are never folded into the hour count.
            if (showEmptyValues || value.Days > 0)
            {
                stringBuilder.Append(value.Days);
                stringBuilder.Append("d ");
            }
            if (showEmptyValues || value.Hours > 0)
            {
                stringBuilder.Append(value.Hours);
                stringBuilder.Append("h ");
            }
            if (showEmptyValues || value.Minutes > 0)
            {
                stringBuilder.Append(value.Minutes);
                stringBuilder.Append("m");
            }
            return stringBuilder.ToString();
        }
    }
}
