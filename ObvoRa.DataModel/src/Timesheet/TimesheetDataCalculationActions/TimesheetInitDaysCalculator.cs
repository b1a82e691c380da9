/*
 * Rebuilds the day list of each timesheet part chosen by the configuration from violation events,
 * driver activities and contracts, then reconciles day types with the driver's schedule. It
 * replaces the base Process outright, so the base class's per-day hooks are not used here. Parts
 * are handled in order and chained: the last day's start and end of one part seed the day-boundary
 * calculation of the next, and the first part is seeded from the month before it. Seed values come
 * from timesheets supplied through AlreadyCalculatedTimesheets, from this timesheet, or from
 * storage.
 */
using Aladdin.HASP.Envelope;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Schedule;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Violation;
using System;
using System.Collections.Generic;
using System.Linq;
using DayBoundriesCalculators = ObvoRa.DataModel.Timesheet.DayBoundriesCalculators;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetInitDaysCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IDriverActivityForActiveVehicleValidator _activeVehicleValidator;
        private readonly IModelCreator _modelCreator;
        private readonly IDriverContractReaderModel _contractModel;
        private readonly Driver _selectedDriver;
        /// <summary>
        /// Supplies each month's schedule; read only when day types are reconciled with the
        /// schedule.
        /// </summary>
        TimesheetScheduleCache _scheduleCache;
        IViolationRetriever violationRetriever;
        public TimesheetInitDaysCalculator(IModelCreator modelCreator,
                                           Driver selectedDriver,
                                           IUnitOfWorkFactory unitOfWorkFactory,
                                           IViolationRetriever violationRetriever,
                                           IDriverActivityForActiveVehicleValidator activeVehicleValidator,
                                           TimesheetScheduleCache scheduleCache)
        {
            _modelCreator = modelCreator;
            _selectedDriver = selectedDriver;
            _unitOfWorkFactory = unitOfWorkFactory;
            // Built once for the selected driver and used to find the first day of a month with an
            // active contract.
            _contractModel = _modelCreator.Create<DriverContractReaderModel, Driver>(selectedDriver);           
            _scheduleCache = scheduleCache;
            _activeVehicleValidator = activeVehicleValidator;
            this.violationRetriever = violationRetriever;
        }

        [EnvelopeMethodProtectionAttributes(Protect = true,
                                   FeatureId = 0,
                                   Frequency = EnvelopeMethodProtectionFrequency.Default)]
        protected override void Process(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            // The month before the first part to calculate, whose last day's start and end seed
            // the first part; a first part in month M looks up month M-1.
            var previousPartMonthFirstDay = GetPartsToCalculate(timesheet, configuration).First().MonthFirstDay.AddMonths(-1);
            var periodStartDate = GetTimesheetPartLastValueForEvent<StartTimeTimesheetEvent>(previousPartMonthFirstDay, timesheet);
            var periodEndDate = GetTimesheetPartLastValueForEvent<EndTimeTimesheetEvent>(previousPartMonthFirstDay, timesheet);

            // First day of the month after the timesheet's last part, whatever parts are
            // calculated; the same start date is passed to every part's calculation.
            var lastPartMonthFirstDay = timesheet.TimesheetParts.Last().MonthFirstDay.AddMonths(1);
            var periodActiveDayStartDate = GetTimesheetPartFirstDayStartDate(lastPartMonthFirstDay);

            foreach (var timesheetPart in GetPartsToCalculate(timesheet, configuration))
            {
                var firstDayWithContractForPart = GetFirstDayWithContractForPart(timesheetPart);
                // Rebuilt from year, month and day so any time of day on MonthFirstDay is dropped;
                // the end is the month's last day at 23:59, e.g. day 30 at 23:59 in a 30-day
                // month.
                var minDateForPart = new DateTime(timesheetPart.MonthFirstDay.Year, timesheetPart.MonthFirstDay.Month, timesheetPart.MonthFirstDay.Day);
                var maxDateForPart = new DateTime(timesheetPart.MonthFirstDay.Year, timesheetPart.MonthFirstDay.Month, DateTime.DaysInMonth(timesheetPart.MonthFirstDay.Year, timesheetPart.MonthFirstDay.Month), 23, 59, 0);

                var periodUtcStartDate = minDateForPart.ConvertToUniversalTime();
                var periodUtcEndDate = maxDateForPart.ConvertToUniversalTime();

                // The load runs one day past each end of the UTC window, so the rest and break
                // lists also cover the day on either side of the month.
                var violationData = violationRetriever.LoadEvents(new List<Driver> { _selectedDriver }, periodUtcStartDate.AddDays(-1), periodUtcEndDate.AddDays(1));

                var periodEvents = violationData.Select(e => e.Event).ToList();

                var periodRestEvents = GetRestEvents(periodEvents);
                var periodBreakEvents = GetBreaksEvents(periodEvents);

                var timesheetDaysBoundariesCalculator =
                    DayBoundriesCalculators.TimesheetDayBoundariesCalculatorFactory.CreateCalculator(configuration,
                        _unitOfWorkFactory, _modelCreator, _selectedDriver, ActivitiesInPeriod, periodRestEvents, periodStartDate, periodEndDate, _activeVehicleValidator);

                // If no day of the month has a contract, or the contract holds from the first day,
                // the window starts at the month start; otherwise at the first contract day, so a
                // contract first found on day 10 moves the start to day 10.
                timesheetDaysBoundariesCalculator.PeriodUtcStartDate = firstDayWithContractForPart == null || firstDayWithContractForPart == timesheetPart.MonthFirstDay ? periodUtcStartDate : firstDayWithContractForPart.Value.ConvertToUniversalTime();
                timesheetDaysBoundariesCalculator.PeriodUtcEndDate = periodUtcEndDate;

                // This calculator gets the local month bounds, while the boundary calculator above
                // works on the UTC window.
                var partDaysBoundariesCalculator = new TimesheetDaySettingsCalculator(timesheetDaysBoundariesCalculator, _modelCreator, _activeVehicleValidator, _unitOfWorkFactory, _selectedDriver)
                {
                    PeriodStartDate = minDateForPart,
                    PeriodEndDate = maxDateForPart,
                    PeriodActivities = ActivitiesInPeriod,
                    PeriodRestEvents = periodRestEvents,
                    PeriodBreakEvents = periodBreakEvents
                };

                partDaysBoundariesCalculator.CalculatePeriodDaysData(periodActiveDayStartDate, configuration);

                // Must run before the assignment below, because it reads the part's current days
                // to keep types set by hand; replacing the list first would lose them.
                UpdateDaysTypeFromDriverCalender(timesheetPart, partDaysBoundariesCalculator.PeriodDaysData);

                timesheetPart.TimesheetPartDays = partDaysBoundariesCalculator.PeriodDaysData.ToList();

                // These become the seeds for the next part's boundary calculator; an empty day
                // list yields null for both.
                periodStartDate = GetTimesheetPartLastDayStartDate(timesheetPart.TimesheetPartDays);
                periodEndDate = GetTimesheetPartLastDayEndDate(timesheetPart.TimesheetPartDays);
            }
        }

        private DateTime? GetTimesheetPartLastDayStartDate(IList<TimesheetExtendedDaySettings> timesheetPartDays)
        {
            if (timesheetPartDays.Count == 0)
            {
                return null;
            }
            return timesheetPartDays.Last().DayStartDate;
        }

        private DateTime? GetTimesheetPartLastDayEndDate(IList<TimesheetExtendedDaySettings> timesheetPartDays)
        {
            if (timesheetPartDays.Count == 0)
            {
                return null;
            }
            return timesheetPartDays.Last().DayEndDate;
        }

        /// <summary>
        /// Looks in three places in order: a supplied timesheet keyed by the month's first day,
        /// this timesheet's own part, then storage. A supplied but unprepared part gives null at
        /// once, while an unprepared part of this timesheet falls through to storage. Values are
        /// read at the month's last day, and MinValue or MaxValue from storage mean no value and
        /// become null.
        /// </summary>
        private DateTime? GetTimesheetPartLastValueForEvent<T>(DateTime timesheetPartDate, TimesheetModel timesheet)
            where T : TimesheetEventBase<DateTime>
        {
            if (_alreadyCalculatedTimesheets != null && _alreadyCalculatedTimesheets.ContainsKey(timesheetPartDate))
            {
                var timesheetPart = _alreadyCalculatedTimesheets[timesheetPartDate].GetPartForDay(timesheetPartDate);
                if (timesheetPart == null || !timesheetPart.IsPrepared)
                {
                    return null;
                }
                return timesheetPart.GetEvent<T>().TimesheetDateToValue[timesheetPartDate.ToMonthLastDay()].CellValue.Value;
            }

            var existingTimesheetPart = timesheet.GetPartForDay(timesheetPartDate);
            if (existingTimesheetPart != null && existingTimesheetPart.IsPrepared)
            {
                return existingTimesheetPart.GetEvent<T>().TimesheetDateToValue[timesheetPartDate.ToMonthLastDay()].CellValue.Value;
            }

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new TimesheetStorage(unitOfWork, _unitOfWorkFactory, _modelCreator, _selectedDriver);

                var result = storage.GetTimesheetPartLastDayValueForEvent<T>(timesheetPartDate);
                return result == DateTime.MaxValue || result == DateTime.MinValue
                        ? null
                        : result;
            }
        }

        /// <summary>
        /// Unlike the method above, it skips this timesheet and reads the value at the given first
        /// day, not at the month's last day; MinValue or MaxValue from storage become null.
        /// </summary>
        private DateTime? GetTimesheetPartFirstDayStartDate(DateTime timesheetPartDate)
        {
            if (_alreadyCalculatedTimesheets != null && _alreadyCalculatedTimesheets.ContainsKey(timesheetPartDate))
            {
                var timesheetPart = _alreadyCalculatedTimesheets[timesheetPartDate].GetPartForDay(timesheetPartDate);
                if (timesheetPart == null || timesheetPart.IsPrepared)
                {
                    return null;
                }
                return timesheetPart.GetEvent<StartTimeTimesheetEvent>().TimesheetDateToValue[timesheetPartDate].CellValue.Value;
            }

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new TimesheetStorage(unitOfWork, _unitOfWorkFactory, _modelCreator, _selectedDriver);

                var result = storage.GetTimesheetPartFirstDayStartDate(timesheetPartDate);
                return result == DateTime.MaxValue || result == DateTime.MinValue
                        ? null
                        : result;
            }
        }

        /// <summary>
        /// Steps day by day from the first to the last day of the part's month, so at most 31
        /// contract lookups, returning the first day with an active contract or null.
        /// </summary>
        private DateTime? GetFirstDayWithContractForPart(TimesheetPartModel timesheetPart)
        {
            for (var date = timesheetPart.MonthFirstDay; date <= timesheetPart.MonthFirstDay.ToMonthLastDay(); date = date.AddDays(1))
            {
                if (_contractModel.FindActiveContract(date) != null)
                {
                    return date;
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps only the four break activity types; each event may expand into several calculator
        /// breaks, which SelectMany flattens into one list.
        /// </summary>
        private IList<TimesheetCalculatorBreak> GetBreaksEvents(List<BaseEvent> events)
        {
            return events.Where(x => x is PartialBreakActivity || x is LongBreakActivity || x is WorkBreakActivity || x is WorkPartialBreakActivity )
                         .SelectMany(x => TimesheetCalculatorBreak.CreateFromBreakEvent(x as BreakEvent)).ToList();
        }

        private IList<TimesheetCalculatorDayRest> GetRestEvents(List<BaseEvent> events)
        {
            return TimesheetCalculatorDayRest.CreateFromEvents(events.ToList());
        }

        /// <summary>
        /// Runs two checks for each new day. First, a matching existing day passes on its type,
        /// returning day, source and modification date unless its type is None or it was set from
        /// the calendar or by a whole-month change. Then the schedule, indexed from zero so day 1
        /// reads entry 0, wins if its day was modified and its modification date is later than the
        /// day's, or both dates are MinValue.
        /// </summary>
        private void UpdateDaysTypeFromDriverCalender(TimesheetPartModel timesheetPart, IList<TimesheetExtendedDaySettings> newDayTypes)
        {
            var monthSchedule = _scheduleCache.GetScheduleForMonth(timesheetPart.MonthFirstDay);
            var existingDaysSettings = new Dictionary<DateTime, TimesheetExtendedDaySettings>();
            if (timesheetPart.TimesheetPartDays != null)
            {
                // Duplicate DayDate values among the existing days make ToDictionary throw.
                existingDaysSettings = timesheetPart.TimesheetPartDays.ToDictionary(x => x.DayDate, x => x);
            }
            foreach (var newDayType in newDayTypes)
            {                
                if (existingDaysSettings.ContainsKey(newDayType.DayDate))
                {
                    //Пользователь не изменял данные дни вручную, или день был изменен в расписании, но пользователь выбрал перезить дни
                    if (!(existingDaysSettings[newDayType.DayDate].DayType == DriverDayType.None ||
                        existingDaysSettings[newDayType.DayDate].TypeModificationSource == TimesheetDayChange.FromCalendar ||
                        existingDaysSettings[newDayType.DayDate].TypeModificationSource == TimesheetDayChange.WholeMonthChanged
                    ))
                    {
                        newDayType.DayType = existingDaysSettings[newDayType.DayDate].DayType;
                        newDayType.PreferedReturningDayDate = existingDaysSettings[newDayType.DayDate].PreferedReturningDayDate;
                        newDayType.TypeModificationSource = existingDaysSettings[newDayType.DayDate].TypeModificationSource;
                        newDayType.ModificationDate = existingDaysSettings[newDayType.DayDate].ModificationDate;
                    }
                }
                //Проверка типа по расписанию
                var daySchedule = monthSchedule.DaysSchedule[newDayType.DayDate.Day - 1];
                if (daySchedule.IsTypeModified)
                {
                    if (daySchedule.ModificationDate > newDayType.ModificationDate ||
                        (
                            daySchedule.ModificationDate == DateTime.MinValue && newDayType.ModificationDate == DateTime.MinValue
                        )
                    )
                    {
                        newDayType.DayType = daySchedule.DayType;
                        newDayType.PreferedReturningDayDate = daySchedule.PreferedReturningDayDate;
                        newDayType.TypeModificationSource = GetTypeModificationSource(daySchedule);
                        newDayType.ModificationDate = daySchedule.ModificationDate;                        
                    }
                }
            }
        }

        /// <summary>
        /// A schedule day of type None maps to None even if a user changed it; otherwise the user
        /// flag picks ByUser over FromCalendar.
        /// </summary>
        private TimesheetDayChange GetTypeModificationSource(TimesheetDaySchedule daySchedule)
        {
            if (daySchedule.DayType == DriverDayType.None)
            {
                return TimesheetDayChange.None;
            }
            else if (daySchedule.IsTypeModifiedByUserOnSchedule)
            {
                return TimesheetDayChange.ByUser;
            }
            else
            {
                return TimesheetDayChange.FromCalendar;
            }
        }
    }
}
