/*
 * Pulls a timestamp out of a file name: the first token the regex finds is parsed with fixed
 * invariant-culture formats, and a missing or unparsable token yields DateTime.MinValue.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ObvoRa.DataModel.Models.CardReading
{
    public static class ParseUtilities
    {
        private static readonly Regex Regex =
            new Regex(@"(([0-9]{8}_[0-9]{4})|([0-9]{4}-[0-9]{2}-[0-9]{2}[ ][0-9]{2}_[0-9]{2}_[0-9]{2}))", RegexOptions.IgnoreCase);

        private static readonly string[] Formats = { "yyyyMMdd_HHmm", "yyyyMMddHHmmss" , "yyyy-MM-dd HH_mm_ss", "yyyy-MM-dd HH_mm"};

        public static DateTime ParseDate(string fileName)
        {
            if (!Regex.IsMatch(fileName))
            {
                return DateTime.MinValue;
            }

            try
            {
                // Groups[0] is the whole first match; a token with impossible values, such as
                // month 13, throws and is caught below.
                return DateTime.ParseExact(Regex.Match(fileName).Groups[0].Value, Formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
    }
}
