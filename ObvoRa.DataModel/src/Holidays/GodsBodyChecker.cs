/*
 * Marks the day 60 days after that year's Easter Sunday as a holiday; e.g. Easter 31 March 2024
 * gives 30 May.
 */
using System;
using ObvoRa.DataModel.Holidays.Interfaces;

namespace ObvoRa.DataModel.Holidays
{
    public class GodsBodyChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            var easterDayCalculator = new EasterDayCalculator();

            return easterDayCalculator.GetEasterDateForYear(date.Year).AddDays(60) == date;
        }
    }
}
