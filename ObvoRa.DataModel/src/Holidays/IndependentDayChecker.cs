/*
 * Treats 11 November of every year as a holiday, whatever the time of day.
 */
#region

using System;
using ObvoRa.DataModel.Holidays.Interfaces;

#endregion

namespace ObvoRa.DataModel.Holidays
{
    public class IndependentDayChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            return date.Day == 11 && date.Month == 11;
        }
    }
}
