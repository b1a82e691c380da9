using System;
using System.Linq;

namespace ObvoRa.IntegrationDataModel.Extensions
{
    public static class DateTimeLocalUtcConverter
    {
        public static readonly string CentralEuropeanTimeZoneId = "Central European Standard Time";
        /// <summary>
        /// Looked up once when the class is first used; where the Windows id is unknown (Mono on
        /// Linux), the IANA id of the same zone is used.
        /// </summary>
        public static readonly TimeZoneInfo TimeZone = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneInfo.GetSystemTimeZones().Any(x => x.Id == CentralEuropeanTimeZoneId) ? CentralEuropeanTimeZoneId : "Europe/Warsaw");

        public static DateTime ConvertToUniversalTime(this DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Utc)
                return dateTime;

            // Unspecified values are read as Central European time. A time skipped by the spring
            // clock change throws here, so check IsInvalidTime first.
            return TimeZoneInfo.ConvertTimeToUtc(dateTime, TimeZone);
        }

        public static DateTime ConvertToLocalTime(this DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
                return dateTime;

            // Unspecified values are treated as UTC, and the result is Central European wall-clock
            // time.
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZone);
        }

        /// <summary>
        /// Checks if the time of the date time object is in daylight savings switch
        /// </summary>
        /// <param name="dateTime">the value</param>
        public static bool IsInvalidTime(this DateTime dateTime)
        {
            // UTC has no clock changes, so no UTC value can fall in a skipped hour.
            if (dateTime.Kind == DateTimeKind.Utc)
                return false;

            return TimeZone.IsInvalidTime(dateTime);
        }

    }
}
