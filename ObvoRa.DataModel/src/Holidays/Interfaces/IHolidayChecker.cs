/*
 * Answers whether a given date is a holiday.
 */
using System;

namespace ObvoRa.DataModel.Holidays.Interfaces
{
    public interface IHolidayChecker
    {
        bool IsHoliday(DateTime date);
    }
}
