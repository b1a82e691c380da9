/*
 * Treats 3 May of every year as a holiday, whatever the time of day.
 */
#region

using System;
using ObvoRa.DataModel.Holidays.Interfaces;

#endregion

namespace ObvoRa.DataModel.Holidays
{
    public class ThirdMayChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            return date.Day == 3 && date.Month == 5;
        }
    }
}
