namespace ObvoRa.DataModel.Extensions
{
    using System;

    /// <summary>
    /// Provides simple extension to convert local time to UTC and UTC to local time.
    /// </summary>
    public static class DateTimeLocalUtcConverter
    {
        public static readonly string CentralEuropeanTimeZoneId =
            "Central European Standard Time";

        /// <summary>
        /// The zone is looked up once when the class is first used; if it is missing from the
        /// system, every use of the class fails.
        /// </summary>
        public static readonly TimeZoneInfo TimeZone = TimeZoneInfo.FindSystemTimeZoneById(
            Environment.OSVersion.Platform == PlatformID.Unix ? "Europe/Warsaw" : CentralEuropeanTimeZoneId);

        /// <summary>
        /// Converts Local Time DateTime to UTC DateTime.
        /// </summary>
        /// <param name="dateTime">The time to convert.</param>
        /// <returns>UTC DateTime.</returns>
        public static DateTime ConvertToUniversalTime(this DateTime dateTime)
        {
            // Only UTC is returned unchanged; Local and Unspecified values are both treated as
            // Central European time.
            if (dateTime.Kind == DateTimeKind.Utc)
            {
                return dateTime;
            }

            // ConvertTimeToUtc rejects a Local Kind when the zone given is not the machine's local
            // zone, so the Kind is cleared first.
            dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified);

            // A time that does not exist because of a DST change throws an ArgumentException here.
            return TimeZoneInfo.ConvertTimeToUtc(dateTime, TimeZone);
        }

        /// <summary>
        /// Converts UTC DateTime to local DateTime.
        /// </summary>
        /// <param name="dateTime">The time to convert.</param>
        /// <returns>Local time DateTime.</returns>
        public static DateTime ConvertToLocalTime(this DateTime dateTime)
        {
            // A Local value is returned as is, although the machine zone may not be Central
            // European time.
            if (dateTime.Kind == DateTimeKind.Local)
            {
                return dateTime;
            }

            // An Unspecified value is taken as UTC here.
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZone);
        }

        /// <summary>
        /// Decides if the provided DateTime lands into an invalid time, which occurs
        /// in case of DST change to add one hour for winter to summer change.
        /// </summary>
        /// <remarks>
        /// DateTime in UTC format is always a valid time.
        /// </remarks>
        /// <param name="dateTime">The dateTime to test if is invalid.</param>
        /// <returns>True in case that provided time is invalid or false in case that it is valid.</returns>
        public static bool IsInvalidTime(this DateTime dateTime)
        {
            // UTC has no gaps, so it is never invalid.
            if (dateTime.Kind == DateTimeKind.Utc)
            {
                return false;
            }

            // An Unspecified or Local value is checked against the Central European zone, where
            // the hour skipped in spring is invalid.
            return TimeZone.IsInvalidTime(dateTime);
        }
    }
}
