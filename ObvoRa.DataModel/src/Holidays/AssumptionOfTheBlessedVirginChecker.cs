/*
 * Treats 15 August of every year as a holiday, comparing only day and month, never the time.
 */
using System;
using ObvoRa.DataModel.Holidays.Interfaces;

namespace ObvoRa.DataModel.Holidays
{
    public class AssumptionOfTheBlessedVirginChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            return date.Day == 15 && date.Month == 8;
        }
    }
}
