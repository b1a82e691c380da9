/*
 * Finds the local midnights around a UTC instant and returns them as UTC, using
 * DateTimeLocalUtcConverter for every shift between the two clocks.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Extensions
{
    public static class MidnightFinderExtension
    {
        public static DateTime GetNearestForwardMidnight(this DateTime dateTimeUtc)
        {
            var midnight = DateTimeLocalUtcConverter.ConvertToLocalTime(dateTimeUtc).Date;

            // Adding one day to the local date and converting back gives the next local midnight,
            // so a local time of 23:30 on day D yields the midnight that starts day D+1.
            var candidate = DateTimeLocalUtcConverter.ConvertToUniversalTime(midnight.AddDays(1));

            // When the input already sits on a local midnight, the input itself is returned
            // instead of the next one.
            if (DateTimeLocalUtcConverter.ConvertToLocalTime(dateTimeUtc).TimeOfDay == TimeSpan.Zero)
            {
                return dateTimeUtc;
            }
            return candidate;
        }

        public static DateTime GetNearestBackwardMidnight(this DateTime dateTimeUtc)
        {
            // Taking Date drops the local time of day, so an input already on a local midnight
            // maps back to itself.
            var midnight = DateTimeLocalUtcConverter.ConvertToLocalTime(dateTimeUtc).Date;

            return DateTimeLocalUtcConverter.ConvertToUniversalTime(midnight);
        }
    }
}
