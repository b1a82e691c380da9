/*
 * Provides calendar boundaries for days and months, display and file-name strings, minute
 * truncation, and counts of Monday-to-Friday weeks in a period. The daylight-saving helpers rely
 * on DateTimeLocalUtcConverter for local and UTC conversion and its invalid-time check. They
 * measure day length, or add days, in local wall-clock time rather than in fixed 24-hour steps.
 */
using System;

namespace ObvoRa.DataModel.Extensions
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// Any time of day other than midnight throws, so callers pass a value such as
        /// DateTime.Date. A date in a 30-day month gives day 30 at midnight, with Kind Unspecified.
        /// </summary>
        public static DateTime ToMonthLastDay(this DateTime dayInMonth)
        {
            if (dayInMonth.TimeOfDay > TimeSpan.Zero)
            {
                throw new Exception("Incorrect methode usage, only date without time");
            }

            int days = DateTime.DaysInMonth(dayInMonth.Year, dayInMonth.Month);

            return new DateTime(dayInMonth.Year, dayInMonth.Month, days);
        }

        public static DateTime ToMonthLastDayWithHours(this DateTime dayInMonth)
        {
            if (dayInMonth.TimeOfDay > TimeSpan.Zero)
            {
                throw new Exception("Incorrect methode usage, only date without time");
            }

            int days = DateTime.DaysInMonth(dayInMonth.Year, dayInMonth.Month);

            return new DateTime(dayInMonth.Year, dayInMonth.Month, days, 23, 59, 0);
        }

        public static DateTime ToMonthFirstDay(this DateTime dayInMonth)
        {
            if (dayInMonth.TimeOfDay > TimeSpan.Zero)
            {
                throw new Exception("Incorrect methode usage, only date without time");
            }
            return new DateTime(dayInMonth.Year, dayInMonth.Month, 1);
        }

        public static DateTime ToDayLastTime(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 23, 59, 0);
        }

        public static DateTime ToDay(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
        }

        public static string ToStringDateWithTime(this DateTime dateTime)
        {
            if(dateTime == DateTime.MaxValue || dateTime == DateTime.MinValue)
            {
                return @"-";
            }
            return dateTime.ToString(@"yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// Underscores replace the separators and six fractional digits give microseconds, so names
        /// sort in time order and stamps one microsecond apart still differ.
        /// </summary>
        public static string ToStringAsFileName(this DateTime dateTime)
        {
            if(dateTime == DateTime.MaxValue || dateTime == DateTime.MinValue)
            {
                return @"-";
            }
            return dateTime.ToString(@"yyyy_MM_dd_HH_mm_ss_ffffff");
        }

        /// <summary>
        /// Removes the remainder of ticks modulo one minute and keeps Kind, so 10:15:42.5 becomes
        /// 10:15:00. MinValue and MaxValue pass through unchanged.
        /// </summary>
        public static DateTime Truncate(this DateTime dateTime)
        {
            if(dateTime == DateTime.MinValue|| dateTime == DateTime.MaxValue)
            {
                return dateTime;
            }
            return new DateTime(dateTime.Ticks - (dateTime.Ticks % TimeSpan.TicksPerMinute), dateTime.Kind);
        }

        /// <summary>
        /// Moves a local time one hour later when the converter reports it as invalid, such as a
        /// time inside the hour skipped when clocks go forward.
        /// </summary>
        public static DateTime ProcessInvalidLocalDate(this DateTime localDate)
        {
            if (DateTimeLocalUtcConverter.IsInvalidTime(localDate))
            {
                return localDate.AddHours(1);
            }

            return localDate;
        }

        /// <summary>
        /// Moves the start forward to the first Monday on or after periodStart and the end back to
        /// the last Friday on or before periodEnd. A Sunday start moves 1 day, and a Tuesday start
        /// gives -1, raised to 6.
        /// </summary>
        public static int CoveredWeeksInPeriod(this DateTime periodStart, DateTime periodEnd)
        {
            DateTime start;
            int startDelta = (int)DayOfWeek.Monday - (int)periodStart.DayOfWeek;
            if (startDelta >= 0)
            {
                start = periodStart.AddDays(startDelta);
            }
            else
            {
                start = periodStart.AddDays(startDelta + 7);
            }

            DateTime end;
            // A Sunday end gives -5, which becomes a step of 2 days back to the previous Friday.
            int endDelta = (int)periodEnd.DayOfWeek - (int)DayOfWeek.Friday;
            if (endDelta >= 0)
            {
                end = periodEnd.AddDays(-endDelta);
            }
            else
            {
                end = periodEnd.AddDays(-(endDelta + 7));
            }

            if (end < start)
            {
                return 0;
            }

            // From a Monday to the Friday eleven days later, 11 / 7 truncates to 1, which gives 2
            // weeks.
            return 1 + (int)((end - start).TotalDays / 7);
        }

        /// <summary>
        /// Counts Tuesday-to-Friday days before the first Monday or weekend day, plus
        /// Monday-to-Thursday days after the last Friday or weekend day. For example, Wednesday to
        /// the Tuesday six days later counts Wednesday, Thursday and Friday, then Tuesday and
        /// Monday, giving 5.
        /// </summary>
        public static int DaysNotCoveredByWeek(this DateTime periodStart, DateTime periodEnd)
        {
            int numDays = 0;

            bool weekStartsFound = false;
            DateTime askDate = periodStart;

            while (!weekStartsFound && askDate <= periodEnd)
            {
                switch (askDate.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                    case DayOfWeek.Saturday:
                    case DayOfWeek.Sunday:
                        weekStartsFound = true;
                        break;

                    default:
                        numDays++;
                        askDate = askDate.AddDays(1);
                        break;
                }
            }

            DateTime lastDayInMonth = periodEnd;
            bool weekEndsFound = false;
            // Bounding the scan by askDate stops it from reaching days the forward scan already
            // counted. From Tuesday to Thursday of one week, the forward scan counts all three
            // days and passes periodEnd, so this loop does not run.
            while (!weekEndsFound && lastDayInMonth >= askDate)
            {
                switch (lastDayInMonth.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                    case DayOfWeek.Saturday:
                    case DayOfWeek.Sunday:
                        weekEndsFound = true;
                        break;

                    default:
                        numDays++;
                        lastDayInMonth = lastDayInMonth.AddDays(-1);
                        break;
                }
            }

            return numDays;
        }

        /// <summary>
        /// Adds 24 real hours to the UTC start and converts both ends to local time. A 25-hour
        /// local gap means clocks jumped forward, so the day is 23 hours long; a 23-hour gap means
        /// clocks fell back, so the day has 25 hours.
        /// </summary>
        public static int GetDayHoursForUtcDate(this DateTime dayToCheck)
        {
            TimeSpan timeSpan = DateTimeLocalUtcConverter.ConvertToLocalTime(dayToCheck.AddHours(24)) - DateTimeLocalUtcConverter.ConvertToLocalTime(dayToCheck);
            if (timeSpan.TotalHours > 24)
            {
                return 23;
            }

            if(timeSpan.TotalHours < 24)
            {
                return 25;
            }

            return 24;
        }

        public static int GetDayHoursForLocalDate(this DateTime dayToCheck)
        {
            TimeSpan timeSpan =  DateTimeLocalUtcConverter.ConvertToLocalTime(DateTimeLocalUtcConverter.ConvertToUniversalTime(dayToCheck).AddHours(24)) - dayToCheck;
            if (timeSpan.TotalHours > 24)
            {
                return 23;
            }

            if(timeSpan.TotalHours< 24)
            {
                return 25;
            }

            return 24;
        }

        /// <summary>
        /// Adds the days on the local calendar, so the local time of day is kept. Across a clock
        /// change, the UTC result moves by 23 or 25 hours per affected day.
        /// </summary>
        public static DateTime AddLocalDaysToUniversalDate(this DateTime dateTimeInUtc, int days)
        {
            return DateTimeLocalUtcConverter.ConvertToUniversalTime(DateTimeLocalUtcConverter.ConvertToLocalTime(dateTimeInUtc).AddDays(days));
        }
    }
}
