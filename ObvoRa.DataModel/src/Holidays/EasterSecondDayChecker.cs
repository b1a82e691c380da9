/*
 * Treats the day after Easter Sunday as a holiday; Equals compares the full DateTime, so a date
 * carrying a time of day does not match.
 */
using System;
using ObvoRa.DataModel.Holidays.Interfaces;

namespace ObvoRa.DataModel.Holidays
{
    public class EasterSecondDayChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            var easterDayCalculator = new EasterDayCalculator();

            var easterDateForYear = easterDayCalculator.GetEasterDateForYear(date.Year).AddDays(1);

            return easterDateForYear.Equals(date);
        }
    }
}
