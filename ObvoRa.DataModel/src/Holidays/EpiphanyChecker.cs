/*
 * Treats 6 January as a holiday, but only from the year held in _celebratingStartYear onward;
 * earlier years always return false.
 */
using System;
using ObvoRa.DataModel.Holidays.Interfaces;

namespace ObvoRa.DataModel.Holidays
{
    public class EpiphanyChecker : IHolidayChecker
    {
        private readonly int _celebratingStartYear = 2011;

        public bool IsHoliday(DateTime date)
        {
            if (date.Year < _celebratingStartYear)
            {
                return false;
            }

            return date.Day == 6 && date.Month == 1;
        }
    }
}
