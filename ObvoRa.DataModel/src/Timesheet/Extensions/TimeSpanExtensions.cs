/*
 * Provides arithmetic and minute-based rounding helpers for TimeSpan values used in timesheet
 * calculations.
 */
using System;

namespace ObvoRa.DataModel.Timesheet.Extensions
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Works on ticks as decimal and truncates toward zero when casting back. A zero rate
        /// throws DivideByZeroException.
        /// </summary>
        public static TimeSpan DivideBy(this TimeSpan source, decimal rate)
        {
            return TimeSpan.FromTicks((long)((decimal) source.Ticks / rate));
        }

        public static TimeSpan MultiplyBy(this TimeSpan source, decimal rate)
        {
            return TimeSpan.FromTicks((long)((decimal)source.Ticks * rate));
        }

        /// <summary>
        /// Drops seconds and smaller parts. With roundCelling set, any nonzero Seconds adds one
        /// minute, so 1:30:15 becomes 1:31, while leftover milliseconds alone do not round up. A
        /// result of 60 minutes carries into hours through the constructor.
        /// </summary>
        public static TimeSpan GetTimeSpanInMinutesPrecision(this TimeSpan source, bool roundCelling)
        {
            int precision = roundCelling && source.Seconds > 0 ? 1 : 0;
            return new TimeSpan(source.Days, source.Hours, source.Minutes + precision, 0);
        }

        /// <summary>
        /// Rounds up to a multiple of round's whole minutes; for example, 47 minutes with a
        /// 15-minute step gives 60. A one-minute step returns the value untouched, seconds
        /// included.
        /// </summary>
        public static TimeSpan RoundTo(this TimeSpan timeSpan, TimeSpan round)
        {
            int roundVal = (int)round.TotalMinutes;
            if(roundVal == 1)
                return timeSpan;
            return TimeSpan.FromMinutes(roundVal * Math.Ceiling(timeSpan.TotalMinutes / roundVal));
        }

        /// <summary>
        /// Same as RoundTo but rounds down, so 47 minutes with a 15-minute step gives 45.
        /// </summary>
        public static TimeSpan RoundToFloor(this TimeSpan timeSpan, TimeSpan round)
        {
            int roundVal = (int)round.TotalMinutes;
            if (roundVal == 1)
                return timeSpan;
            return TimeSpan.FromMinutes(roundVal * Math.Floor(timeSpan.TotalMinutes / roundVal));
        }
    }
}
