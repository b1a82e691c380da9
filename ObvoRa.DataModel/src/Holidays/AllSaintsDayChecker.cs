/*
 * Reports a date as a holiday only when it falls on 1 November, in any year.
 */
using System;
using ObvoRa.DataModel.Holidays.Interfaces;

namespace ObvoRa.DataModel.Holidays
{
    public class AllSaintsDayChecker : IHolidayChecker
    {
        public bool IsHoliday(DateTime date)
        {
            return date.Day == 1 && date.Month == 11;
        }
    }
}
