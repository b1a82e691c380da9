/*
 * Extracts a download timestamp from a driver card file name. It tries a fixed list of regular
 * expressions in order and reads the named year, month, day, hour, minute and second groups of the
 * first one that matches. The date part is checked and bounded before any time is added. Each time
 * part is added only when its group captured digits, so a missing part stays at zero. Any failed
 * check turns the result into null, and later steps pass that null through unchanged.
 */
using System;
using System.Text.RegularExpressions;


namespace ObvoRa.DataModel.Models.CardReading
{
    public class DriverCardFileNameParser
    {
        // Pattern with year - 4, month - 2, day - 2, hour - 2, minute - 2, second - 2, separator - non-digit
        // Pattern 1 - "_20180423_0816_10.ddd"  (the date corresponds to the date of download)
        //                          ^^
        private const string FullDatePattern = @"[_](?<year>[0-9]{4}?)(?<month>[0-9]{2}?)(?<day>[0-9]{2}?)[_]";
        private const string OprionalHourMinuteSecondPattern = @"(?<hour>[0-9]{2}?)?(?<minute>[0-9]{2}?)?(?<second>[0-9]{2}?)?";
        /// <summary>
        /// Fourteen digits straight after an underscore, then an optional extra character and any
        /// number of " (n)" suffixes, ending at a slash or dot; "_20180423081610.ddd" gives
        /// 2018-04-23 08:16:10.
        /// </summary>
        private const string FullDateHourMinuteSecondAtEndPattern = @"[_](?<year>[0-9]{4}?)(?<month>[0-9]{2}?)(?<day>[0-9]{2}?)(?<hour>[0-9]{2}?)(?<minute>[0-9]{2}?)(?<second>[0-9]{2}?)(.)?(([ ][(][0-9]*[)])?)*[/.]";        
        /// <summary>
        /// A space, a dash-separated date, a space and an underscore-separated time, with one
        /// optional " (n)" suffix; "Drive 2018-01-18 11_39_44.ddd" gives 2018-01-18 11:39:44.
        /// </summary>
        private const string FullDateHourMinuteSecondSpaceSeparatedPattern = @"[ ](?<year>[0-9]{4}?)[-](?<month>[0-9]{2}?)[-](?<day>[0-9]{2}?)[ ](?<hour>[0-9]{2}?)[_](?<minute>[0-9]{2}?)[_](?<second>[0-9]{2}?)([ ][(][0-9]*[)])?[/.]";
        /// <summary>
        /// The leading 14 digits must be present but are not captured; the date follows them
        /// directly, as in "driver12345678901234201804231204.talbezo".
        /// </summary>
        private const string FullDateHourMinuteAtEndWithoutSeparatorsPattern = @"[0-9]{14}(?<year>[0-9]{4}?)(?<month>[0-9]{2}?)(?<day>[0-9]{2}?)(?<hour>[0-9]{2}?)(?<minute>[0-9]{2}?)(([ ][(][0-9]*[)])?)*[/.]";
        /// <summary>
        /// Twelve digits after an underscore with no seconds, ending at a slash or dot;
        /// "driver_201709012311.talbezo" gives 2017-09-01 23:11.
        /// </summary>
        private const string FullDateHourMinuteAtEndWithoutSeparatorsWithoutCardNumberPattern = @"_(?<year>[0-9]{4}?)(?<month>[0-9]{2}?)(?<day>[0-9]{2}?)(?<hour>[0-9]{2}?)(?<minute>[0-9]{2}?)(([ ][(][0-9]*[)])?)*[/.]";
        /// <summary>
        /// Dashes separate every part after the space; "Drive 2017-01-27-10-01.ddd" gives
        /// 2017-01-27 10:01.
        /// </summary>
        private const string FullDateHourMinuteAtEndMinusSeparatorsPattern = @"[ ](?<year>[0-9]{4}?)[-](?<month>[0-9]{2}?)[-](?<day>[0-9]{2}?)[-](?<hour>[0-9]{2}?)[-](?<minute>[0-9]{2}?)(([ ][(][0-9]*[)])?)*[/.]";


        // Pattern 2 - "_23_04_2018_08_16 (1).talbezo"  (the date corresponds to the date of download)
        //              ^^ ^^ ^^^^ ^^ ^^
        private const string AnotherDatePattern = @"[_](?<day>[0-9]{2}?)[_](?<month>[0-9]{2}?)[_](?<year>[0-9]{4}?)[_](?<hour>[0-9]{2}?)[_](?<minute>[0-9]{2}?)([ ][(][0-9]*[)])?[/.]";

        public DateTime? ParseLastCardDownloadDate(string filename)
        {
            Match match = TryParseWithAllPatterns(filename);
            if (match == null || !match.Success)
            {
                return null;
            }

            // Int32.Parse cannot fail here, because every pattern captures year, month and day as
            // fixed-length digit runs.
            int year = Int32.Parse(match.Groups["year"].Value);
            int month = Int32.Parse(match.Groups["month"].Value);
            int day = Int32.Parse(match.Groups["day"].Value);
            DateTime? date = GetDate(year, month, day);

            // Not every pattern has hour, minute and second groups. A group that took no part in
            // the match yields an empty string, which the Add helpers leave out.
            string hour = match.Groups["hour"].Value;
            date = AddHours(date, hour);
            string minute = match.Groups["minute"].Value;
            date = AddMinutes(date, minute);
            string second = match.Groups["second"].Value;
            date = AddSeconds(date, second);
            return date;
        }


        /// <summary>
        /// The order decides which pattern wins when several could match. The first one accepts an
        /// underscore, a date and an underscore, then up to three optional two-digit groups. So
        /// "_20180423_0816_10.ddd" yields 08:16, and the "10" after the second underscore is not
        /// read.
        /// </summary>
        private Match TryParseWithAllPatterns(string filename)
        {
            // _20180423_0816_10.ddd
            Match match = TryMatch(@"[_](?<year>[0-9]{4}?)(?<month>[0-9]{2}?)(?<day>[0-9]{2}?)[_](?<hour>[0-9]{2}?)?(?<minute>[0-9]{2}?)?(?<second>[0-9]{2}?)?", filename);
            if (match != null)
            {
                return match;
            }

            // _20180423081610.ddd
            match = TryMatch(FullDateHourMinuteSecondAtEndPattern, filename);
            if (match != null)
            {
                return match;
            }

            // Drive 2018-01-18 11_39_44.ddd
            match = TryMatch(FullDateHourMinuteSecondSpaceSeparatedPattern, filename);
            if (match != null)
            {
                return match;
            }

            // driver12345678901234201804231204.talbezo
            match = TryMatch(FullDateHourMinuteAtEndWithoutSeparatorsPattern, filename);
            if (match != null)
            {
                return match;
            }

            // driver_201709012311.talbezo
            match = TryMatch(FullDateHourMinuteAtEndWithoutSeparatorsWithoutCardNumberPattern, filename);
            if (match != null)
            {
                return match;
            }

            // _23_04_2018_08_16 (1).talbezo
            match = TryMatch(AnotherDatePattern, filename);
            if (match != null)
            {
                return match;
            }

            //Drive 2017-01-27-10-01.ddd
            match = TryMatch(FullDateHourMinuteAtEndMinusSeparatorsPattern, filename);
            if (match != null)
            {
                return match;
            }

            return null;
        }


        /// <summary>
        /// Builds a new Regex on each call and returns null instead of an unsuccessful Match, so
        /// the caller can chain its attempts with null checks.
        /// </summary>
        private Match TryMatch(string regEx, string filename)
        {
            Regex regex = new Regex(regEx);
            Match match = regex.Match(filename);
            if (match.Success)
            {
                return match;
            }
            return null;
        }


        private DateTime? GetDate(int year, int month, int day)
        {
            // Checked first, because DateTime.DaysInMonth throws for a month outside 1 to 12.
            if (month < 1 || month > 12)
            {
                return null;
            }

            // A year below 1 would also make DaysInMonth throw. The day bound rejects dates such
            // as 2018-02-30, since February 2018 has 28 days.
            if (year < 1 || day < 1 || day > DateTime.DaysInMonth(year, month))
            {
                return null;
            }

            var parsedDate = new DateTime(year, month, day);
            var minAllowedDate = new DateTime(2006, 05, 01);
            // The upper bound is the day after the current local date, so a name dated tomorrow is
            // still accepted and anything later is not.
            var maxAllowedDate = DateTime.Now.Date.AddDays(1);

            if (parsedDate < minAllowedDate || parsedDate > maxAllowedDate)
            {
                return null;
            }

            return parsedDate;
        }

        private DateTime? AddHours(DateTime? date, string hour)
        {
            // An empty string means the group did not take part in the match, so the date passes
            // through whether or not it is null.
            if (hour.Length == 0)
            {
                return date;
            }

            if (!date.HasValue)
            {
                return null;
            }

            int hourInt = Int32.Parse(hour);

            // 24 is accepted and rolls over: hour "24" on 2018-04-23 gives 2018-04-24 00:00. Any
            // larger value makes the whole result null.
            if (hourInt < 0 || hourInt > 24)
            {
                return null;
            }

            return date.Value.AddHours(hourInt);
        }

        private DateTime? AddMinutes(DateTime? date, string minute)
        {
            if (minute.Length == 0)
            {
                return date;
            }

            if (!date.HasValue)
            {
                return null;
            }

            int minuteInt = Int32.Parse(minute);

            // 60 is accepted and carries into the next hour: minute "60" after 08:00 gives 09:00.
            if (minuteInt < 0 || minuteInt > 60)
            {
                return null;
            }

            return date.Value.AddMinutes(minuteInt);
        }

        private DateTime? AddSeconds(DateTime? date, string second)
        {
            if (second.Length == 0)
            {
                return date;
            }

            if (!date.HasValue)
            {
                return null;
            }

            int secondInt = Int32.Parse(second);

            // 60 is accepted and carries into the next minute, the same as in AddMinutes.
            if (secondInt < 0 || secondInt > 60)
            {
                return null;
            }

            return date.Value.AddSeconds(secondInt);
        }

    }
}
