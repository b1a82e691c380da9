/*
 * Picks the localized label for a returned day off. Sunday is tested first and wins even when it
 * is also a holiday; otherwise the holiday checker obtained through the unit-of-work factory
 * decides between the holiday and ordinary free-day labels.
 */
using System;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Factories;

using ObvoRa.DataModel.Holidays;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Extensions
{
    public static class DayOfWeekExtension
    {
        public static string GetReturnedDayName(this DateTime day, IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory)
        {
            if (day.DayOfWeek == DayOfWeek.Sunday) return Resources.ReturnedSundayType;
            return HolidayChecker.GetInstance(unitOfWorkFactory).IsHoliday(day) 
                ? Resources.ReturnedHolidayType 
                : Resources.ReturnedFreeDayType;
        }
    }
}
