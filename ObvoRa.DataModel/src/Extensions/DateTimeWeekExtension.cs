/*
 * Gives the UTC instant of local midnight on the Monday of the local week that contains a UTC
 * time. A local Sunday has a delta of -1, which is raised to 6, so the result is six days back.
 */
using System;

namespace ObvoRa.DataModel.Extensions
{
    public static class DateTimeWeekExtension
    {
        public static DateTime GetFirstDayOfWeekForThisDate(this DateTime utcDate)
        {
            var localDate = DateTimeLocalUtcConverter.ConvertToLocalTime(utcDate);
            int delta = (int)localDate.DayOfWeek - (int)DayOfWeek.Monday;
            if (delta < 0)
            {
                delta += 7;
            }

            return DateTimeLocalUtcConverter.ConvertToUniversalTime(localDate.AddDays(-1 * delta).Date);
        }
    }
}
