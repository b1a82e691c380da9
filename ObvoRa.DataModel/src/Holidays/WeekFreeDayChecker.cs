/*
 * Marks as a holiday every date whose weekday equals the configured WeekFreeDay, which is read
 * from the configuration on each call.
 */
#region

using System;
using ObvoRa.DataModel.Holidays.Interfaces;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Configuration;

#endregion

namespace ObvoRa.DataModel.Holidays
{
    public class WeekFreeDayChecker : IHolidayChecker
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;

        /// <summary>
        /// Takes the configuration of a newly created driver timesheet configuration model.
        /// </summary>
        public WeekFreeDayChecker(IModelCreator modelCreator)
        {
            _timesheetConfiguration = modelCreator.Create<TimesheetDriverConfigurationModel>().Configuration;
        }

        /// <summary>
        /// Uses the given configuration directly; it must not be null, because IsHoliday reads from
        /// it.
        /// </summary>
        public WeekFreeDayChecker(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public bool IsHoliday(DateTime date)
        {
            return date.DayOfWeek == _timesheetConfiguration.WeekFreeDay;
        }
    }
}
