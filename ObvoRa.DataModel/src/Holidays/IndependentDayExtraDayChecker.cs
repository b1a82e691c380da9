/*
 * Flags one single calendar date, with day, month and year all fixed, as a holiday.
 */
using System;
using ObvoRa.DataModel.Holidays.Interfaces;

namespace ObvoRa.DataModel.Holidays
{
    public class IndependentDayExtraDayChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            return date.Day == 12 && date.Month == 11 && date.Year == 2018;
        }
    }
}
