/*
 * Flags 25 December as a holiday in every year, comparing only day and month.
 */
using System;
using ObvoRa.DataModel.Holidays.Interfaces;

namespace ObvoRa.DataModel.Holidays
{
    public class ChristmasChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            return date.Day == 25 && date.Month == 12;
        }
    }
}
