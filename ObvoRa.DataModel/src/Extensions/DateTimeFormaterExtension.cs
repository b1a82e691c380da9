namespace ObvoRa.DataModel.Extensions
{
    using System;

    /// <summary>
    /// Provides extensions for rounding and formatting
    /// of <see cref="DateTime"/> objects.
    /// </summary>
    public static class DateTimeFormaterExtension
    {
        /// <summary>
        /// Rounds dateTime to seconds, for example 20:42.443 will be
        /// rounded to 20:42.000, but 20:42:501 will be rounded to 20:43:000.
        /// </summary>
        /// <param name="dateTime">The object to enlarge.</param>
        /// <returns>Rounded object to base seconds.</returns>
        public static DateTime RoundToSecond(this DateTime dateTime)
        {
            // The maximum value is returned as is, because adding a second to it would overflow.
            if (dateTime == DateTime.MaxValue)
            {
                return dateTime;
            }

            // The new DateTime has Kind Unspecified, so a UTC or local Kind is lost.
            var withoutMillisecondsDateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);

            // Halves round up, e.g. 20:42.500 becomes 20:43.000.
            if (dateTime.Millisecond >= 500)
            {
                return withoutMillisecondsDateTime.AddSeconds(1);
            }

            return withoutMillisecondsDateTime;
        }

        /// <summary>
        /// Rounds dateTime to minutes, for example 10:20:29 will be
        /// rounded to 10:20:00, but 10:20:30 will be rounded to 10:21:00.
        /// </summary>
        /// <param name="dateTime">The object to enlarge.</param>
        /// <returns>Rounded object to base minutes.</returns>
        public static DateTime RoundToMinute(this DateTime dateTime)
        {
            // The maximum value is returned as is, because adding a minute would overflow.
            if (dateTime == DateTime.MaxValue)
            {
                return dateTime;
            }

            // Kind is not copied, so the result is Unspecified.
            var result = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);

            // From 30 seconds on it rounds up, e.g. 10:20:30 becomes 10:21:00; milliseconds do not
            // count.
            if (dateTime.Second >= 30)
            {
                result = result.AddMinutes(1);
            }

            return result;
        }

        /// <summary>
        /// Converts a variable value of DateTime to a value with 0 seconds.
        /// </summary>
        /// <param name="dateTime">Value to be converted.</param>
        /// <returns>Value without seconds and milliseconds.</returns>
        public static DateTime CutSeconds(this DateTime dateTime)
        {
            // The time is truncated and never rounded, e.g. 10:20:59 becomes 10:20:00; Kind
            // becomes Unspecified.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
        }
    }
}
