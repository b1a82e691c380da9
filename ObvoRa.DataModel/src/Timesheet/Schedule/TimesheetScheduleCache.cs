/*
 * Caches the current schedule of one driver month by month, so each month is loaded at most once
 * per cache instance. GetScheduleForMonth maps any date to its month's first day and loads a
 * missing month through TimesheetScheduleModel. Entries never expire, so later changes in storage
 * are not seen by this instance.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Timesheet.Schedule;
using ObvoRa.DataAccess;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Schedule
{
    public class TimesheetScheduleCache
    {
        private readonly Dictionary<DateTime, TimesheetMonthSchedule> _scheduleCache;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly Driver _driver;

        public TimesheetScheduleCache(Driver driver, IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _driver = driver;
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _scheduleCache = new Dictionary<DateTime, TimesheetMonthSchedule>();
        }

        public TimesheetMonthSchedule GetScheduleForMonth(DateTime dayInMonth)
        {
            // Any day of a month maps to the same key, so the 2nd and the 28th of one month share
            // one entry.
            var firstMonthDay = dayInMonth.ToMonthFirstDay();
            if (!_scheduleCache.ContainsKey(firstMonthDay))
            {
                _scheduleCache[firstMonthDay] = LoadSchedule(firstMonthDay);
            }

            // The same instance is returned on every call for that month, so changes a caller
            // makes to it are seen by later callers.
            return _scheduleCache[firstMonthDay];
        }

        private TimesheetMonthSchedule LoadSchedule(DateTime monthFirstDay)
        {
            var scheduleModel = new TimesheetScheduleModel(_driver, _modelCreator, _unitOfWorkFactory);
            return scheduleModel.GetCurrentScheduleForMonth(monthFirstDay.Month, monthFirstDay.Year, false);
        }
    }
}
