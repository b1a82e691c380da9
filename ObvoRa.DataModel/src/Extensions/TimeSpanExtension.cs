namespace ObvoRa.DataModel.Extensions
{
    using System;
    using ObvoRa.DataModel.Timesheet.TimesheetValues;

    /// <summary>
    /// Provides extension on <see cref="TimeSpan"/> objects.
    /// </summary>
    public static class TimeSpanExtension
    {
        /// <summary>
        /// Extension to generate valid timesheet time representation with decimal option.
        /// </summary>
        /// <param name="timeSpan">The timespan to extend.</param>
        /// <param name="trimEmptyMinutes">Whether it trims minutes, this is applied usually for weeklySummary, because we don't care about minutes as they are always 00.</param>
        /// <returns>The generated string by original timespan object.</returns>
        public static string ToTimesheetHoursString(this TimeSpan timeSpan, bool trimEmptyMinutes = false)
        {
            // Days are folded into hours so spans over a day do not wrap, e.g. 1 day 3 h 5 min
            // gives 27 and 5; Math.Abs lets the sign be written once in front.
            var hours = Math.Abs((timeSpan.Days * 24) + timeSpan.Hours);
            var minutes = Math.Abs(timeSpan.Minutes);

            // Trimming only drops a zero minute part; a negative whole-hour span then loses its
            // minus sign, so -3 h is shown as "3".
            if (trimEmptyMinutes && minutes == 0)
            {
                return $"{hours}";
            }

            // Components of a negative TimeSpan are all negative, so the sign must be taken from
            // the span itself and not from hours or minutes.
            if (timeSpan < TimeSpan.Zero)
            {
                // In decimal mode the minutes become hundredths of an hour with integer division,
                // e.g. 45 min gives 75 and 20 min gives 33, shown after a comma.
                return TimesheetTimeSpanValue.DisplayTimeInDecimalFormt
                    ? $"-{hours},{((minutes * 100) / 60).ToString("D2")}"
                    : $"-{hours}:{minutes.ToString("D2")}";
            }
            else
            {
                // For positive spans the raw components equal their absolute values, so this
                // branch gives the same digits as the absolute ones.
                return TimesheetTimeSpanValue.DisplayTimeInDecimalFormt
                    ? $"{(timeSpan.Days * 24) + timeSpan.Hours},{((timeSpan.Minutes * 100) / 60).ToString("D2")}"
                    : $"{hours}:{minutes.ToString("D2")}";
            }
        }

        /// <summary>
        /// Extension to generate valid string representation of hours and minutes for <see cref="TimeSpan"/> objects.
        /// </summary>
        /// <param name="timeSpan">The timespan to extend.</param>
        /// <param name="trimEmptyMinutes">Whether it trims minutes, this is applied usually for weeklySummary, because we don't care about minutes as they are always 00.</param>
        /// <returns>The generated string by original timespan object.</returns>
        public static string ToHoursString(this TimeSpan timeSpan, bool trimEmptyMinutes = false)
        {
            // Same hour folding as the timesheet format, but never in decimal form, e.g. 1 day 2 h
            // 7 min gives "26:07".
            var hours = Math.Abs((timeSpan.Days * 24) + timeSpan.Hours);
            var minutes = Math.Abs(timeSpan.Minutes);

            if (trimEmptyMinutes && minutes == 0)
            {
                return $"{hours}";
            }

            // The sign comes from comparing the span with zero, because hours and minutes were
            // made positive above.
            return timeSpan < TimeSpan.Zero ? $"-{hours}:{minutes.ToString("D2")}" : $"{hours}:{minutes.ToString("D2")}";
        }

        /// <summary>
        /// Extension to generate valid string representation of hours and minutes for <see cref="TimeSpan"/> objects, always positive.
        /// </summary>
        /// <param name="timeSpan">The timespan to extend.</param>
        /// <returns>The generated string by original timespan object.</returns>
        public static string ToAbsHoursString(this TimeSpan timeSpan)
        {
            // Both parts are made positive, so -1 h 30 min and 1 h 30 min both give "1:30".
            var hours = Math.Abs((timeSpan.Days * 24) + timeSpan.Hours);
            var minutes = Math.Abs(timeSpan.Minutes);

            return $"{hours}:{minutes.ToString("D2")}";
        }

        /// <summary>
        /// Extension to generate valid string representation of hours, minutes and seconds for <see cref="TimeSpan"/> objects.
        /// </summary>
        /// <param name="timeSpan">The timespan to extend.</param>
        /// <param name="trimEmptyMinutes">Whether it trims minutes, this is applied usually for weeklySummary, because we don't care about minutes as they are always 00.</param>
        /// <returns>The generated string by original timespan object.</returns>
        public static string ToHoursWithSecondsString(this TimeSpan timeSpan, bool trimEmptyMinutes = false)
        {
            // Seconds are never shown from the span; the output always ends in ":00".
            var hours = Math.Abs((timeSpan.Days * 24) + timeSpan.Hours);
            var minutes = Math.Abs(timeSpan.Minutes);

            if (trimEmptyMinutes && minutes == 0)
            {
                // With trimming and zero minutes the minus sign is not written, so -2 h gives
                // "2:00:00".
                return $"{hours}:00:00";
            }

            return timeSpan < TimeSpan.Zero ? $"-{hours}:{minutes.ToString("D2")}:00" : $"{hours}:{minutes.ToString("D2")}:00";
        }

        /// <summary>
        /// Trims the seconds on the original timespan.
        /// </summary>
        /// <param name="timeSpan">The timespan to extend.</param>
        /// <returns>The generated timespan removed by original timespan object.</returns>
        public static TimeSpan TrimSeconds(this TimeSpan timeSpan)
        {
            // Seconds and milliseconds are dropped without rounding; a negative span is truncated
            // toward zero.
            return new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, 0);
        }

        /// <summary>
        /// Trims the days on the original timespan.
        /// </summary>
        /// <param name="timeSpan">The timespan to extend.</param>
        /// <returns>The generated timespan removed days from the original timespan object.</returns>
        public static TimeSpan TrimDays(this TimeSpan timeSpan)
        {
            // Only the part below one day is kept, e.g. 2 days 5 h 10 min gives 5 h 10 min.
            return new TimeSpan(timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }

        /// <summary>
        /// Extension to generate valid string representation of days, hours and minutes for <see cref="TimeSpan"/> objects.
        /// </summary>
        /// <param name="timeSpan">The timespan to extend.</param>
        /// <returns>The generated string by original timespan object.</returns>
        public static string ToDaysHoursMinutesString(this TimeSpan timeSpan)
        {
            // Spans of ten years or more, and the minimum value, are treated as having no
            // meaningful length and shown as a dash.
            if (timeSpan >= new TimeSpan(3650, 0, 0, 0) || timeSpan <= TimeSpan.MinValue)
            {
                return "-";
            }

            // Days are kept apart and hours stay within 00 to 23, e.g. 1 day 3 h 5 min gives
            // "1:03:05"; this format string writes no sign for a negative span.
            return timeSpan.ToString("d\\:hh\\:mm");
        }

        /// <summary>
        /// Extension to generate valid string in format hours:minutes:00 for <see cref="TimeSpan"/> objects.
        /// </summary>
        /// <param name="timeSpan">The timespan to extend.</param>
        /// <returns>The generated string by original timespan object.</returns>
        public static string ToCsvString(this TimeSpan timeSpan)
        {
            // Hours include the days and are padded to two digits, e.g. 27 h 5 min gives
            // "27:05:00"; a negative span keeps a minus sign inside each component.
            return $"{((timeSpan.Days * 24) + timeSpan.Hours).ToString("D2")}:{timeSpan.Minutes.ToString("D2")}:00";
        }

        /// <summary>
        /// Returns original time or zero in case it is negative value.
        /// </summary>
        /// <param name="timeSpan">Time which should be used.</param>
        /// <returns>Original time or zero in case it is negative value.</returns>
        public static TimeSpan ToOnlyPositive(this TimeSpan timeSpan)
        {
            // Exactly zero and any negative span both give zero.
            if (timeSpan <= TimeSpan.Zero)
            {
                return TimeSpan.Zero;
            }

            return timeSpan;
        }
    }
}
