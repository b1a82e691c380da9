/*
 * Builds a driver's work schedule for one month or a whole year. A month schedule comes from the
 * first source that has data: the stored timesheet, then the driver's schedule template for that
 * month, then a default generated day by day from the working hours calculator. Calendar day
 * changes and then the driver's own schedule modifications are laid over it, and each wins only
 * where its modification date is newer. The year schedule runs this for all twelve months and then
 * fills each month's planned and current totals. Every storage read opens its own unit of work
 * from the factory.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Schedule
{
    public class TimesheetScheduleModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Built once in the constructor from the driver's contract reader and the driver timesheet
        /// configuration; it gives the planned working hours for a whole month and for a single
        /// day.
        /// </summary>
        private readonly TimesheetWorkingHours _workingHoursCalculator;
        private readonly IModelCreator _modelCreator;
        private readonly Containers.Driver.Driver _driver;
        /// <summary>
        /// A template day whose type is modified counts as modified by the user on the schedule
        /// only when its modification date is later than this, 1 January 2000.
        /// </summary>
        private readonly DateTime MinModificationDate = new DateTime(2000, 1, 1);

        public TimesheetScheduleModel(Containers.Driver.Driver driver, IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory)
        {
            this._unitOfWorkFactory = unitOfWorkFactory;
            this._modelCreator = modelCreator;
            this._driver = driver;

            var timesheetConfigModel = modelCreator.Create<TimesheetDriverConfigurationModel>();

            var driverReaderModel = modelCreator.Create<DriverContractReaderModel, Containers.Driver.Driver>(driver);
            _workingHoursCalculator = new TimesheetWorkingHours(driverReaderModel, unitOfWorkFactory, timesheetConfigModel.Configuration);
        }

        /// <summary>
        /// Builds twelve default months, January to December, with no timesheet, template, calendar
        /// or user data; unlike GetCurrentScheduleForYear it leaves the month totals unset.
        /// </summary>
        public TimesheetYearSchedule GetDefaultScheduleForYear(int year)
        {
            var result = new TimesheetYearSchedule(year);

            for (int i = 1; i <= 12; i++)
            {
                var month = this.GetDefaultScheduleForMonth(i, year);
                result.MonthsSchedule.Add(month);
            }

            return result;
        }

        public TimesheetYearSchedule GetCurrentScheduleForYear(int year)
        {
            var result = new TimesheetYearSchedule(year);

            for (int i = 1; i <= 12; i++)
            {
                var month = GetCurrentScheduleForMonth(i, year);
                result.MonthsSchedule.Add(month);
            }

            // Totals are filled only after all twelve months are built, because each month's
            // current total is summed from its finished day list.
            RefreshScheduleForMonth(result);

            return result;
        }

        /// <summary>
        /// For every month of the year, MonthSchedule gets the calculator's planned hours and
        /// MonthCurrentSchedule gets the sum of the day schedule times, with a missing time counted
        /// as zero; for example, 20 days of 8 hours and 10 days with no time give 160 hours.
        /// </summary>
        private void RefreshScheduleForMonth(TimesheetYearSchedule year)
        {
            foreach (var month in year.MonthsSchedule)
            {
                var monthDate = month.Month;
                month.MonthSchedule = _workingHoursCalculator.GetWorkingHours(monthDate);
                month.MonthCurrentSchedule = month.DaysSchedule.Aggregate(new TimeSpan(),
                    (sum, day) => sum + (day.DayScheduleTime ?? new TimeSpan()));
            }
        }


        /// <summary>
        /// noTypeAsDefault only matters in the calendar step: when a calendar entry wins and
        /// carries type None, the day takes its default type if the flag is true and keeps None if
        /// it is false.
        /// </summary>
        public TimesheetMonthSchedule GetCurrentScheduleForMonth(int month, int year, bool noTypeAsDefault = true)
        {
            var schedule = GetScheduleFromTimesheetForMonth(month, year);
            if (schedule == null)
            {
                schedule = GetScheduleFromTemplateForMonth(month, year);
            }
            if (schedule == null)
            {
                schedule = GetDefaultScheduleForMonth(month, year);
            }

            // Calendar changes go first because they can raise a day's ModificationDate, and the
            // user modifications below compare against that date, so a calendar change newer than
            // a user edit keeps the edit from replacing it.
            ApplayUpdatesFromCalendar(schedule, noTypeAsDefault);
            ApplyUserModifications(schedule);

            return schedule;
        }

        private TimesheetMonthSchedule GetDefaultScheduleForMonth(int month, int year)
        {
            // Holds one entry per calendar day, so DaysSchedule index Day - 1 is that day;
            // February 2024 gives 29 days at indexes 0 to 28.
            var result = new TimesheetMonthSchedule(new DateTime(year, month, 1));

            for (int i = 1; i <= DateTime.DaysInMonth(year, month); i++)
            {
                result.DaysSchedule.Add(GetDefaultDay(new DateTime(year, month, i)));
            }

            return result;
        }

        private TimesheetDaySchedule GetDefaultDay(DateTime dayDate)
        {
            var defaultDayScheduleModel = new TimesheetDayScheduleModel(this._modelCreator, _unitOfWorkFactory);
            // The day's planned hours come from the calculator for that exact date.
            return defaultDayScheduleModel.GetDefaultDay(dayDate, _workingHoursCalculator.GetDayWorkingHours(dayDate));
        }

        /// <summary>
        /// Returns null when the driver has no template for the month, which sends
        /// GetCurrentScheduleForMonth to the default schedule. Otherwise each template day is
        /// copied as it is, and IsTypeModifiedByUserOnSchedule is set only for type-modified days
        /// dated after MinModificationDate.
        /// </summary>
        private TimesheetMonthSchedule GetScheduleFromTemplateForMonth(int month, int year)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var startDate = new DateTime(year, month, 1);

                var storage = new TimesheetScheduleTemplateStorage(unitOfWork);

                var template = storage.LoadDriverTemplateForMonth(startDate, this._driver);

                if(template == null)
                    return null;

                var result = new TimesheetMonthSchedule(startDate);

                for (int i = 0; i < template.DaysSchedule.Count; i++)
                {
                    var daySchedule = new TimesheetDaySchedule()
                    {
                        DayDate = template.DaysSchedule[i].DayDate,
                        DayType = template.DaysSchedule[i].DayType,
                        DayStartTime = template.DaysSchedule[i].DayStartTime,
                        DayScheduleTime = template.DaysSchedule[i].DayScheduleTime,

                        IsTypeModified = template.DaysSchedule[i].IsTypeModified,
                        IsTypeModifiedByUserOnSchedule = template.DaysSchedule[i].IsTypeModified && template.DaysSchedule[i].ModificationDate > MinModificationDate,
                        ModificationDate = template.DaysSchedule[i].ModificationDate
                    };

                    result.DaysSchedule.Add(daySchedule);
                }

                return result;
            }
        }

        /// <summary>
        /// Rebuilds a month from the stored timesheet: its days, the timesheet part for the first
        /// day of the month, and that part's start time and planned work time events. It returns
        /// null when there are no days, no part or no start times, so the caller falls back to the
        /// template.
        /// </summary>
        private TimesheetMonthSchedule GetScheduleFromTimesheetForMonth(int month, int year)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var startDate = new DateTime(year, month, 1);

                var storage = new TimesheetStorage(unitOfWork, _unitOfWorkFactory, _modelCreator, _driver);
                var timesheetDays = storage.GetTimesheetDays(startDate);

                if (timesheetDays == null || !timesheetDays.Any())
                    return null;

                var timesheetPart = storage.GetTimeheetPartForDate(startDate);

                if (timesheetPart == null)
                    return null;

                var timesheetPartStartTimes =
                    storage.GetEventValues<StartTimeTimesheetEvent, DateTime>(timesheetPart.TimesheetPartEntityId);

                if (timesheetPartStartTimes == null || !timesheetPartStartTimes.Any())
                    return null;

                var result = new TimesheetMonthSchedule(startDate)
                {
                    TimesheetPartIdForSchedule = timesheetPart.TimesheetPartEntityId
                };

                var ScheduleTimes =
                    storage.GetEventValues
                        <PlannedScheduledWorkTimeTimesheetEvent, TimeSpan>(timesheetPart.TimesheetPartEntityId);
                
                // The days and both event lists are read at the same index i, so the events must
                // be in the same order as the days and hold at least as many entries. A type
                // counts as modified when it changed through the template or by the user; a
                // MinValue start time and a zero work time both become null, and a start time is
                // converted to local time.
                for (int i = 0; i < timesheetDays.Count; i++)
                {
                    var daySchedule = new TimesheetDaySchedule()
                    {
                        IsTypeModified = timesheetDays[i].TypeModificationSource == TimesheetDayChange.Template_changed ||
                        timesheetDays[i].TypeModificationSource == TimesheetDayChange.ByUser,
                        DayDate = timesheetDays[i].DayDate,
                        DayType = timesheetDays[i].DayType,
                        DayStartTime = timesheetPartStartTimes[i] != DateTime.MinValue ? timesheetPartStartTimes[i].ConvertToLocalTime() : (DateTime?)null,
                        DayScheduleTime = ScheduleTimes[i] != TimeSpan.Zero ? (TimeSpan?)ScheduleTimes[i] : null,
                        ModificationDate = timesheetDays[i].ModificationDate
                    };

                    result.DaysSchedule.Add(daySchedule);
                }

                return result;
            }
        }

        /// <summary>
        /// Lays the driver's stored schedule for the month over the result, finding each stored day
        /// at index Day - 1. Start and schedule times are copied only when the stored day is
        /// strictly newer. A stored type other than None that is marked modified is copied when its
        /// date is equal or newer, so on a tie the type is replaced but the times are kept; for
        /// example, if both are stamped 09:00, the times stay and the type is taken.
        /// </summary>
        private void ApplyUserModifications(TimesheetMonthSchedule schedule)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                DriverScheduleStorage storage = new DriverScheduleStorage(unitOfWork, this._driver);

                var modificationScheme = storage.GetScheduleForMonth(schedule.Month);

                if(modificationScheme == null)
                    return;

                foreach (var day in modificationScheme.DaysSchedule)
                {
                    if (day.ModificationDate > schedule.DaysSchedule[day.DayDate.Day - 1].ModificationDate)
                    {
                        schedule.DaysSchedule[day.DayDate.Day - 1].DayStartTime = day.DayStartTime;
                        schedule.DaysSchedule[day.DayDate.Day - 1].DayScheduleTime = day.DayScheduleTime;
                    }

                    if (day.DayType != DriverDayType.None && day.IsTypeModified)
                    {
                        if (day.ModificationDate >=
                            schedule.DaysSchedule[day.DayDate.Day - 1].ModificationDate)
                        {
                            schedule.DaysSchedule[day.DayDate.Day - 1].DayType = day.DayType;
                            schedule.DaysSchedule[day.DayDate.Day - 1].IsTypeModified = day.IsTypeModified;
                            schedule.DaysSchedule[day.DayDate.Day - 1].ModificationDate = day.ModificationDate;
                            schedule.DaysSchedule[day.DayDate.Day - 1].IsTypeModifiedByUserOnSchedule = true;
                        }
                    }

                    // Runs after the steps above, so it sees the type and date they may have set.
                    // It cannot fire for a day whose type was just copied, since that copy sets
                    // IsTypeModified to true. An unmodified P day with no scheduled time becomes W
                    // when the stored entry is a W with a real date no newer than the day's, and
                    // it is stamped with the current local time.
                    if (schedule.DaysSchedule[day.DayDate.Day - 1].DayType == DriverDayType.P)
                    {
                        if (!schedule.DaysSchedule[day.DayDate.Day - 1].IsTypeModified 
                            && (schedule.DaysSchedule[day.DayDate.Day - 1].DayScheduleTime == TimeSpan.Zero || schedule.DaysSchedule[day.DayDate.Day - 1].DayScheduleTime == null)
                            && (schedule.DaysSchedule[day.DayDate.Day - 1].ModificationDate >= day.ModificationDate
                            && day.DayType == DriverDayType.W && day.ModificationDate > DateTime.MinValue ))
                        {
                            schedule.DaysSchedule[day.DayDate.Day - 1].DayType = DriverDayType.W;
                            schedule.DaysSchedule[day.DayDate.Day - 1].IsTypeModified = true;
                            schedule.DaysSchedule[day.DayDate.Day - 1].ModificationDate = DateTime.Now;
                            schedule.DaysSchedule[day.DayDate.Day - 1].IsTypeModifiedByUserOnSchedule = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads every day in the driver's calendar into a dictionary keyed by local date, so two
        /// calendar days with the same date make ToDictionary throw. A schedule day matches only
        /// when its DayDate equals that key exactly, time of day included. A calendar day wins when
        /// its type date is newer, or when both dates are MinValue and its type is not None; it
        /// then sets the type, date and preferred returning day and marks the type modified.
        /// </summary>
        private void ApplayUpdatesFromCalendar(TimesheetMonthSchedule schedule, bool noTypeAsDefault)
        {
            var dayCollection =
                this.GetDaysFromCalendar().ToDictionary(x => x.DayLocalDate, x => x);

            foreach (var day in schedule.DaysSchedule)
            {
                if (dayCollection.ContainsKey(day.DayDate))
                {
                    if (dayCollection[day.DayDate].DayTypeModificationDate > day.ModificationDate ||
                        dayCollection[day.DayDate].DayTypeModificationDate == DateTime.MinValue && day.ModificationDate == DateTime.MinValue && dayCollection[day.DayDate].DayType != DriverDayType.None)
                    {
                        day.DayType = dayCollection[day.DayDate].DayType;
                        day.IsTypeModified = true;
                        day.ModificationDate = dayCollection[day.DayDate].DayTypeModificationDate;
                        day.PreferedReturningDayDate = dayCollection[day.DayDate].PreferedReturningDayDate;
                        
                        // The MinValue branch above needs a type other than None, so a None type
                        // can only arrive here through a newer calendar date.
                        if(day.DayType == DriverDayType.None & noTypeAsDefault)
                            day.DayType = this.GetDefaultDay(day.DayDate).DayType;
                    }
                }
            }
        }

        /// <summary>
        /// Reads all of the driver's calendar days on each call, and GetCurrentScheduleForYear
        /// reaches this once per month.
        /// </summary>
        private List<DriverDay> GetDaysFromCalendar()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new DriverDaysStorage(unitOfWork, this._driver);
                return storage.GetDriverDays();
            }
        }
    }
}
