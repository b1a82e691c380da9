/*
 * Treats every Sunday as a holiday, whatever the date or time of day.
 */
#region

using System;
using ObvoRa.DataModel.Holidays.Interfaces;

#endregion

namespace ObvoRa.DataModel.Holidays
{
    public class SundayChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Sunday;
        }
    }
}
