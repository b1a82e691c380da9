/*
 * Flags 26 December as a holiday in every year, comparing only day and month.
 */
using System;
using ObvoRa.DataModel.Holidays.Interfaces;

namespace ObvoRa.DataModel.Holidays
{
    public class ChristmasSecondDayChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            return date.Day == 26 && date.Month == 12;
        }
    }
}
