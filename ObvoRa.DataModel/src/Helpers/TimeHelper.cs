/*
 * Turns DateTime parts into display text and moves times between UTC and local time. Weekday names
 * come from localized resources in a full and a short form. A third, shorter weekday form and the
 * month numerals are fixed literals, so they don't change with the culture. The two UTC
 * conversions only delegate to DateTimeLocalUtcConverter, and the hour-offset helper builds on the
 * UTC-to-local conversion, so all three follow that converter's rules.
 */
namespace ObvoRa.DataModel.Helpers
{
    using System;

    using ObvoRa.Localization.Properties;
    using ObvoRa.DataModel.Extensions;

    public class TimeHelper
    {
        /// <summary>
        /// Maps each named DayOfWeek member to its full weekday name read from Resources.
        /// </summary>
        public static string ConvertDayOfWeekToString(DayOfWeek dayOfWeek)
        {
            // The dash comes back for any enum value outside Monday to Sunday, such as
            // (DayOfWeek)7, because no case matches it.
            string dayOfWeekString = "-";
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    dayOfWeekString = Resources.Monday;
                    break;
                case DayOfWeek.Tuesday:
                    dayOfWeekString = Resources.Tuesday;
                    break;
                case DayOfWeek.Wednesday:
                    dayOfWeekString = Resources.Wednesday;
                    break;
                case DayOfWeek.Thursday:
                    dayOfWeekString = Resources.Thursday;
                    break;
                case DayOfWeek.Friday:
                    dayOfWeekString = Resources.Friday;
                    break;
                case DayOfWeek.Saturday:
                    dayOfWeekString = Resources.Saturday;
                    break;
                case DayOfWeek.Sunday:
                    dayOfWeekString = Resources.Sunday;
                    break;
            }
            return dayOfWeekString;
        }

        /// <summary>
        /// Only the weekday that the value already carries counts, with no UTC-to-local shift
        /// first, so a UTC time just before midnight gets its UTC weekday.
        /// </summary>
        public static string ConvertDayOfWeekToString(DateTime date)
        {
            return ConvertDayOfWeekToString(date.DayOfWeek);
        }
        /// <summary>
        /// Works like the full form but reads the abbreviated resource strings; unmatched values
        /// also give the dash.
        /// </summary>
        public static string ConvertDayOfWeekToShortString(DayOfWeek dayOfWeek)
        {
            string dayOfWeekString = "-";
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    dayOfWeekString = Resources.MondayShort;
                    break;
                case DayOfWeek.Tuesday:
                    dayOfWeekString = Resources.TuesdayShort;
                    break;
                case DayOfWeek.Wednesday:
                    dayOfWeekString = Resources.WednesdayShort;
                    break;
                case DayOfWeek.Thursday:
                    dayOfWeekString = Resources.ThursdayShort;
                    break;
                case DayOfWeek.Friday:
                    dayOfWeekString = Resources.FridayShort;
                    break;
                case DayOfWeek.Saturday:
                    dayOfWeekString = Resources.SaturdayShort;
                    break;
                case DayOfWeek.Sunday:
                    dayOfWeekString = Resources.SundayShort;
                    break;
            }
            return dayOfWeekString;
        }

        /// <summary>
        /// These two-letter labels are written into the code instead of read from Resources, so
        /// they stay the same in every culture and can only be changed here.
        /// </summary>
        public static string ConvertDayOfWeekToShorterString(DayOfWeek dayOfWeek)
        {
            string dayOfWeekString = "-";
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    dayOfWeekString = "Pn";
                    break;
                case DayOfWeek.Tuesday:
                    dayOfWeekString = "Wt";
                    break;
                case DayOfWeek.Wednesday:
                    dayOfWeekString = "Śr";
                    break;
                case DayOfWeek.Thursday:
                    dayOfWeekString = "Cz";
                    break;
                case DayOfWeek.Friday:
                    dayOfWeekString = "Pt";
                    break;
                case DayOfWeek.Saturday:
                    dayOfWeekString = "Sb";
                    break;
                case DayOfWeek.Sunday:
                    dayOfWeekString = "Nd";
                    break;
            }
            return dayOfWeekString;
        }
        /// <summary>
        /// Gives the Roman numeral for a month number from 1 to 12, so 4 gives IV; 0, 13 or a
        /// negative number falls through every case and gives the dash.
        /// </summary>
        public static string ConvertMonthToText(int monthNumber)
        {
            string month = "-";
            switch (monthNumber)
            {
                case 1:
                    month = "I";
                    break;
                case 2:
                    month = "II";
                    break;
                case 3:
                    month = "III";
                    break;
                case 4:
                    month = "IV";
                    break;
                case 5:
                    month = "V";
                    break;
                case 6:
                    month = "VI";
                    break;
                case 7:
                    month = "VII";
                    break;
                case 8:
                    month = "VIII";
                    break;
                case 9:
                    month = "IX";
                    break;
                case 10:
                    month = "X";
                    break;
                case 11:
                    month = "XI";
                    break;
                case 12:
                    month = "XII";
                    break;
            }
            return month;
        }

        /// <summary>
        /// Both conversions pass the value straight to DateTimeLocalUtcConverter, so any handling
        /// of DateTimeKind happens in that converter.
        /// </summary>
        public static DateTime ConvertUtcToLocalTime(DateTime dateTime)
        {
            return DateTimeLocalUtcConverter.ConvertToLocalTime(dateTime);
        }

        public static DateTime ConvertLocalToUtcTime(DateTime dateTime)
        {
            return DateTimeLocalUtcConverter.ConvertToUniversalTime(dateTime);
        }

        /// <summary>
        /// Finds the local offset by converting the date as if it were UTC and subtracting the
        /// input. TimeSpan.Hours is only the hour component, not the total, so an offset of 5h30m
        /// yields 5 and one of −3h30m yields −3; the minutes are dropped.
        /// </summary>
        public static int GetDifferenceBetweenUtcToLocalTime(DateTime date)
        {
            DateTime localTime = ConvertUtcToLocalTime(date);

            return (localTime - date).Hours;
        }
    }
}
