/*
 * Turns date strings from imported records into DateTime values and formats them back. PrepareDate
 * tries the patterns in _dateFormats with the invariant culture and wraps any FormatException in
 * DateFormatException. PrepareNullableDate first maps the listed placeholder values to null and
 * otherwise defers to PrepareDate, so unreadable text still throws. The month helpers and
 * FormatExact are independent extension methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Containers.Gps
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// ParseExact returns the result of the first pattern here that matches the whole string.
        /// With DateTimeStyles.None, leading or trailing whitespace makes every pattern fail.
        /// </summary>
        private static readonly string[] _dateFormats = 
        {
                "yyyy-MM-dd HH:mm:ss",
                "yyyy-MM-dd HH:mm",
                "dd-MM-yyyy HH:mm:ss",
                "dd-MM-yyyy HH:mm",
                "dd.MM.yyyy HH:mm:ss",
                "dd.MM.yyyy HH:mm",
                "yyyy.MM.dd HH:mm:ss",
                "yyyy.MM.dd HH:mm",
                "HH:mm:ss yyyy-MM-dd",
                "HH:mm:ss dd-MM-yyyy",
                "dd.MM.yy HH:mm", 
                "yyyy-MM-dd",
                "dd-MM-yyyy",
                "dd/MM/yyyy HH:mm",
                "yyyy-MM-ddTHH:mmZ",
                "dd.MM.yyyy",
                "d.MM.yyyy HH:mm",
                "d.M.yyyy HH:mm",
                "dd.M.yyyy HH:mm",
                "MM/dd/yyyy HH:mm:ss",
                "HH:mm:ss yyyy-MM-dd",
                "dd.MM.yyyy, HH:mm:ss"
        };

        /// <summary>
        /// Checked with List.Contains, so matching is exact and case-sensitive. A whitespace-only
        /// value is not listed, so it reaches PrepareDate and throws.
        /// </summary>
        private static List<string> _acceptableNullableDates = new List<string>()
        {
            "",
            "-",
            "nieznany",
            "(nieznany)",
            "nieznana",
            "brak",
            null
        };

        /// <summary>
        /// Returns null when either part is a placeholder; otherwise both parts must parse
        /// together.
        /// </summary>
        public static DateTime? PrepareNullableDate(string datePart, string timePart)
        {
            bool hasValidData = !_acceptableNullableDates.Contains(datePart) && !_acceptableNullableDates.Contains(timePart);
            return hasValidData ? PrepareDate(datePart, timePart) : null as DateTime?;
        }

        public static DateTime? PrepareNullableDate(string date, bool adjustSecond = false)
        {
            bool hasValidData = !_acceptableNullableDates.Contains(date);
            return hasValidData ? PrepareDate(date, adjustSecond) : null as DateTime?;
        }

        public static DateTime PrepareDate(string datePart, string timePart)
        {
            if (string.IsNullOrEmpty(datePart) || string.IsNullOrEmpty(timePart))
                throw new DateFormatException("Błędny format daty", "Data pusta");

            // The parts are joined with one space, so the date part must come first to match
            // patterns such as dd.MM.yyyy HH:mm. This overload never adjusts seconds.
            string date = datePart + " " + timePart;

            try
            {
                var result = DateTime.ParseExact(date, _dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);

                return result;
            }
            catch (FormatException)
            {
                throw new DateFormatException(ObvoRa.Localization.Properties.Resources.IncorrectDateFormat, date);
            }
        }

        public static DateTime GetFirstDayOfMonth(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, 1);
        }

        public static DateTime GetLastDayOfMonth(this DateTime dateTime)
        {
            // Ends at 23:59:59 on the last day, for example day 29 for February in a leap year;
            // milliseconds are zero.
            return new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(dateTime.Year, dateTime.Month), 23, 59, 59);
        }

        /// <summary>
        /// Formats with the current culture; the withYear form uses the same pattern as the
        /// dd.MM.yyyy HH:mm:ss parse entry.
        /// </summary>
        public static string FormatExact(this DateTime dateTime, bool withYear = false)
        {
            if (withYear)
                return dateTime.ToString("dd.MM.yyyy HH:mm:ss");

            return dateTime.ToString("dd.MM HH:mm:ss");
        }

        /// <summary>
        /// Null or empty input throws with Resources.EmptyDate as the Date value.
        /// </summary>
        public static DateTime PrepareDate(string date, bool adjustSecond = false)
        {
            if (string.IsNullOrEmpty(date))
                throw new DateFormatException(Resources.IncorrectDateFormat, Resources.EmptyDate);

            try
            {
                var result = DateTime.ParseExact(date, _dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                // Rounds a :59 second up to the next minute, for example 12:30:59 becomes 12:31:00
                // and 23:59:59 becomes midnight of the next day. Any other second is left
                // unchanged.
                if (adjustSecond && result.Second == 59)
                    result = result.AddSeconds(1);

                return result;
            }
            catch (FormatException)
            {
                throw new DateFormatException(ObvoRa.Localization.Properties.Resources.IncorrectDateFormat, date);
            }
        }
    }
}
