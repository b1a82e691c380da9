/*
 * Treats 1 May of every year as a holiday, whatever the time of day.
 */
#region

using System;
using ObvoRa.DataModel.Holidays.Interfaces;

#endregion

namespace ObvoRa.DataModel.Holidays
{
    public class LabourDayChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            return date.Day == 1 && date.Month == 5;
        }
    }
}
