/*
 * Builds per-day timesheet settings for one driver over a date range. CalculatePeriodDaysData
 * first creates a default entry for every calendar day in the range. It then repeatedly advances
 * the injected day boundaries calculator, and for each day reported it stores the day's
 * boundaries, the rest and break events and driver activities inside it, and the maximum scheduled
 * work time. Dates and event lists come in through write-only properties and must be set before
 * that call. The private searches resume from cursor fields kept between days, so days are
 * expected in ascending order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetDaySettingsCalculator
    {
        private readonly IModelCreator _modelCreator;
        private readonly IDriverActivityForActiveVehicleValidator _activityForActiveVehicleValidator;
        private readonly ITimesheetDayBoundariesCalculator _dayBoundariesCalculator;
        
        /// <summary>
        /// Holds the same objects as _daysData, keyed by date, so updates made through it in the
        /// boundaries loop appear in PeriodDaysData.
        /// </summary>
        private Dictionary<DateTime, TimesheetExtendedDaySettings> _daysDataDictionary = new Dictionary<DateTime, TimesheetExtendedDaySettings>();

        /// <summary>
        /// Stores index of last iterated activity - the next search starts from it
        /// </summary>
        private int _lastProcessedActivityInPeriod;

        /// <summary>
        /// Stores index of last iterated breake - the next search starts from it
        /// </summary>
        private int _lastProcessedBrakeInPeriod;
        
        /// <summary>
        /// Stores index of last iterated day rest - the next search starts from it
        /// </summary>
        private int _lastProcessedDayRestInPeriod;

        private DateTime _periodStartDate;
        private DateTime _periodEndDate;
        /// <summary>
        /// These lists are indexed by the cursor fields and searched with an early exit at the
        /// first item starting after the window, so each must be sorted by start time.
        /// </summary>
        private IList<DriverActivity> _periodActivities;
        private IList<TimesheetCalculatorDayRest> _periodRestEvents;
        private IList<TimesheetCalculatorBreak> _periodBreakEvents;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly Containers.Driver.Driver _driver;

        public DateTime PeriodStartDate
        {
            set { _periodStartDate = value; }
        }

        public DateTime PeriodEndDate
        {
            set { _periodEndDate = value; }
        }

        public IList<DriverActivity> PeriodActivities
        {
            set { _periodActivities = value; }
        }

        public IList<TimesheetCalculatorDayRest> PeriodRestEvents
        {
            set { _periodRestEvents = value; }
        }

        public IList<TimesheetCalculatorBreak> PeriodBreakEvents
        {
            set { _periodBreakEvents = value; }
        }

        /// <summary>
        /// PeriodDaysData exposes this list itself: one entry per calendar day, in ascending date
        /// order.
        /// </summary>
        private List<TimesheetExtendedDaySettings> _daysData = new List<TimesheetExtendedDaySettings>();
        public IList<TimesheetExtendedDaySettings> PeriodDaysData
        {
            get { return _daysData; }
        }

        public TimesheetDaySettingsCalculator(ITimesheetDayBoundariesCalculator dayBoundariesCalculator, IModelCreator modelCreator,
            IDriverActivityForActiveVehicleValidator activityForActiveVehicleValidator, IUnitOfWorkFactory unitOfWorkFactory,
            Containers.Driver.Driver driver)
        {
            _dayBoundariesCalculator = dayBoundariesCalculator;
            _modelCreator = modelCreator;
            _activityForActiveVehicleValidator = activityForActiveVehicleValidator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _driver = driver;
        }

        public void CalculatePeriodDaysData(DateTime? maxEndDate, TimesheetConfiguration configuration)
        {
            var freeDaysChecker = new FreeDaysChecker(_modelCreator, _unitOfWorkFactory);

            // The range is inclusive and keyed by date only, so a period from the 1st to the 3rd
            // gives three entries whatever the times of day. Both working-day flags start out
            // equal.
            for (var tmpData = _periodStartDate; tmpData <= _periodEndDate; tmpData = tmpData.AddDays(1))
            {
                var dayData = new TimesheetExtendedDaySettings
                {
                    DayType = DriverDayType.None,
                    DayDate = tmpData.Date,
                    ScheduledWorkTime = new TimeSpan(8, 0, 0),
                    MaxScheduledWorkTime = PlannedScheduledWorkTimeTimesheetEvent.MaxScheduledDayTime,
                    IsWorkingDay = !freeDaysChecker.IsFreeDay(tmpData.Date),
                    IsScheduledWorkingDay = !freeDaysChecker.IsFreeDay(tmpData.Date)
                };
                
                _daysDataDictionary[tmpData.Date] = dayData;
                _daysData.Add(dayData);
            }

            // The calculator must be advanced once before CurrentDay is read; the loop stops when
            // it reports no day or a day past the period end.
            _dayBoundariesCalculator.CalculateNextDay();
            while (_dayBoundariesCalculator.CurrentDay != null && _dayBoundariesCalculator.CurrentDay <= _periodEndDate)
            {
                // CurrentDay must equal one of the dates added above, otherwise the dictionary
                // indexer throws KeyNotFoundException.
                var currentDay = _dayBoundariesCalculator.CurrentDay.Value;
                var dayEnd = _dayBoundariesCalculator.CurrentDayEnd?.Truncate();
                // A lifted nullable comparison is false when dayEnd is null, so a missing end
                // stays null rather than taking maxEndDate.
                if (maxEndDate.HasValue && dayEnd > maxEndDate)
                {
                    dayEnd = maxEndDate;
                }

                var activityEnd = _dayBoundariesCalculator.ActivityEndTime?.Truncate();
                if (maxEndDate.HasValue && activityEnd > maxEndDate)
                {
                    activityEnd = maxEndDate;
                }

                _daysDataDictionary[currentDay].DayOrigin = _dayBoundariesCalculator.DayOrigin;
                _daysDataDictionary[currentDay].DayStartDate = _dayBoundariesCalculator.CurrentDayStart;
                _daysDataDictionary[currentDay].DayEndDate = dayEnd;
                
                // Get list of day rests
                _daysDataDictionary[currentDay].DayRestsEvents = GetEventsBetween(_dayBoundariesCalculator.ActivityStartTime.Value, 
                    _dayBoundariesCalculator.ActivityEndTime.Value);
                // Rests and breaks are searched up to the uncapped ActivityEndTime, while the
                // activities below use the capped end. With maxEndDate 12:00 and an activity end
                // of 14:00, rests reach 14:00 but activities stop at 12:00. ActivityStartTime and
                // ActivityEndTime must have values whenever CurrentDay does, since .Value throws
                // otherwise.
                _daysDataDictionary[currentDay].DayBreaksEvents = GetBreakEventsBetween(_dayBoundariesCalculator.ActivityStartTime.Value, 
                    _dayBoundariesCalculator.ActivityEndTime.Value);
                
                // Rests are fetched first because they are needed to leave rest periods out of the
                // day's activities.
                var dayActivities = GetAllActivitiesBetweenWithoutRests(_dayBoundariesCalculator.ActivityStartTime.Value, activityEnd.Value,
                    _daysDataDictionary[currentDay].DayRestsEvents);

                _daysDataDictionary[currentDay].DayActivitiesWithoutRests = RemoveRestFirstPartIfNoDrivingInDay(dayActivities,
                    _daysDataDictionary[currentDay].DayRestsEvents, currentDay);

                // The night-work check uses the activity list after the rest-first-part step, not
                // the raw one.
                _daysDataDictionary[currentDay].MaxScheduledWorkTime = GetMaxDayScheduleTime(currentDay, 
                    _daysDataDictionary[currentDay].DayActivitiesWithoutRests, configuration);
                
                _dayBoundariesCalculator.CalculateNextDay();
            }
        }

        /// <summary>
        /// Returns the longer NightWorkTimeViolationAlgo limit only when driving or work overlaps
        /// the configured interval; an empty day or any other day gets the default maximum.
        /// </summary>
        public TimeSpan GetMaxDayScheduleTime(DateTime dayDate, IList<TimesheetCalculatorDriverActivity> dayActivities, 
            TimesheetConfiguration configuration)
        {
            if (!dayActivities.Any())
            {
                return PlannedScheduledWorkTimeTimesheetEvent.MaxScheduledDayTime;
            }

            // The window is built from the day's date plus the configured interval times, then
            // passed through ProcessInvalidLocalDate and ConvertToUniversalTime.
            var nightTimeStart = (dayDate + configuration.WorkTimeLimitIntervalStartTime).ProcessInvalidLocalDate().ConvertToUniversalTime();
            var nightTimeEnd = (dayDate + configuration.WorkTimeLimitIntervalEndTime).ProcessInvalidLocalDate().ConvertToUniversalTime();

            // Only the first activity decides the shift. For example, with an interval of
            // 00:00–06:00 and a first activity starting at 07:00, the window moves to 00:00–06:00
            // of the next day.
            if (dayActivities.First().StartTime > nightTimeEnd)
            {
                nightTimeStart = nightTimeStart.AddDays(1);
                nightTimeEnd = nightTimeEnd.AddDays(1);
            }

            // An activity overlaps when it starts before the window end and ends after the window
            // start, so an activity only touching either edge does not count.
            if (dayActivities.Where(x => x.StartTime < nightTimeEnd.ConvertToUniversalTime() && x.EndTime > nightTimeStart.ConvertToUniversalTime())
                .Any(x => x.Type == DriverActivity.ActivityTypes.Driving || x.Type == DriverActivity.ActivityTypes.Work))
            {
                return NightWorkTimeViolationAlgo.MaxWorkTimeWithNightTimeWork;
            }

            return PlannedScheduledWorkTimeTimesheetEvent.MaxScheduledDayTime;
        }


        /// <summary>
        /// Gets the list of driver activities which fall into a given time range - excluding periods marked as rest 
        /// </summary>
        private IList<TimesheetCalculatorDriverActivity> GetAllActivitiesBetweenWithoutRests(DateTime startDate, DateTime endDate, 
            IList<TimesheetCalculatorDayRest> restEventsForPeriod)
        {
            var activitiesToReturn = new List<TimesheetCalculatorDriverActivity>();
            // The search resumes at the last activity taken on the previous day, so an activity
            // crossing the day boundary is examined again and can be trimmed into both days.
            for (var i = _lastProcessedActivityInPeriod; i < _periodActivities.Count; i++)
            {
                var activity = _periodActivities[i];

                // Activities for inactive vehicles and activities overlapping rests other than
                // first parts are dropped before the end check, so they never stop the search.
                if (!_activityForActiveVehicleValidator.IsActivityForActiveVehicle(activity) 
                    || IsDayRest(activity.Type, activity.StartTime, activity.EndTime, restEventsForPeriod, true))
                {
                    continue;
                }

                // Activities are sorted by start time, so the first one starting after the window
                // ends the search.
                if (activity.StartTime > endDate)
                {
                    return ProcessActivitiesToReturn(activitiesToReturn);
                }

                if (TimesheetCalculatorDriverActivity.Contains(activity.StartTime, activity.EndTime, startDate, endDate))
                {
                    // The activity is copied before trimming, so the period list keeps its
                    // full-length activities, and the later in-place edits touch only these
                    // copies.
                    var trimmedActivity = new TimesheetCalculatorDriverActivity(activity);
                    trimmedActivity.TrimToSection(startDate, endDate);
                    _lastProcessedActivityInPeriod = i;
                    activitiesToReturn.Add(trimmedActivity);
                }
            }
            return ProcessActivitiesToReturn(activitiesToReturn);
        }
        
        /// <summary>
        /// Removes rest first part from driver activities list(for a given day) unless there is no driving in the day
        /// or the active contract is stationary or fixed route
        /// </summary>
        /// <returns>Input list or rest first part removed list</returns>
        private IList<TimesheetCalculatorDriverActivity> RemoveRestFirstPartIfNoDrivingInDay(IList<TimesheetCalculatorDriverActivity> dayActivities,
            IList<TimesheetCalculatorDayRest> restEventsForPeriod, DateTime dayDate)
        {
            // The contract checked is the one active on the given day, not the driver's current
            // one.
            var contractType = _modelCreator
                .Create<DriverContractReaderModel, Containers.Driver.Driver>(_driver)
                .FindActiveContract(dayDate);
                
            var noDayRestContractType =  (contractType != null && 
                (contractType.Type == DriverContractEntity.ContractType.Stationary || 
                contractType.Type == DriverContractEntity.ContractType.FixedRoute));
                
            // All is true for an empty list, so a day without activities is returned unchanged.
            if (dayActivities.All(x => x.Type != DriverActivity.ActivityTypes.Driving || x.OutOfScopeDriving) ||noDayRestContractType)
            {
                return dayActivities;
            }

            var activityWithRestFirstPartInDayToRemove = new List<TimesheetCalculatorDriverActivity>();
            foreach (var dayActivity in dayActivities)
            {
                // Rest first parts are included in this check, unlike the earlier filtering, so
                // only activities touching some rest are cut.
                if (!IsDayRest(dayActivity.Type, dayActivity.StartTime, dayActivity.EndTime, restEventsForPeriod, false))
                {
                    activityWithRestFirstPartInDayToRemove.Add(dayActivity);
                    continue;
                }

                dayActivity.IsDailyRestPartActivity = true;
                foreach (var eventForPeriod in restEventsForPeriod)
                {
                    // Every rest of the day is cut out of the activity, not just the one it
                    // overlaps.
                    dayActivity.RemoveRest(eventForPeriod.StartTime, eventForPeriod.EndTime);
                }

                // An activity lying wholly inside rests shrinks to zero length and is dropped.
                if (dayActivity.StartTime == dayActivity.EndTime)
                {
                    continue;
                }
                
                activityWithRestFirstPartInDayToRemove.Add(dayActivity);
            }
            return activityWithRestFirstPartInDayToRemove;
        }

        /// <summary>
        /// Returns an empty list if all events are NoData or Rest, otherwise removes events with duration of zero.
        /// </summary>
        private IList<TimesheetCalculatorDriverActivity> ProcessActivitiesToReturn(IList<TimesheetCalculatorDriverActivity> activitiesToReturn)
        {
            // An empty list also satisfies All, so a fresh empty list is returned in that case
            // too.
            if (activitiesToReturn.All(x => x.Type == DriverActivity.ActivityTypes.NoData || x.Type == DriverActivity.ActivityTypes.Rest))
            {
                return new List<TimesheetCalculatorDriverActivity>();
            }

            // Zero-length activities are removed, such as those trimmed down to a single boundary
            // instant.
            return activitiesToReturn.Where(x => x.StartTime != x.EndTime).ToList();
        }

        /// <summary>
        /// Gets list of rest events in a given time range (both in and partially in range)
        /// </summary>
        private IList<TimesheetCalculatorDayRest> GetEventsBetween(DateTime startDate, DateTime endDate)
        {
            var dayEvents = new List<TimesheetCalculatorDayRest>();
            // Like the activity search, this resumes at the last rest taken, so a rest spanning
            // two days is found for both.
            for (var i = _lastProcessedDayRestInPeriod; i < _periodRestEvents.Count; i++)
            {
                var period = _periodRestEvents[i];
                // Zero-length rests are skipped and never update the cursor.
                if (period.StartTime == period.EndTime)
                {
                    continue;
                }

                if (period.StartTime > endDate)
                {
                    return dayEvents;
                }

                // A rest ending exactly at startDate is not taken, but one starting exactly at
                // endDate is.
                if ((period.StartTime <= startDate && period.EndTime > startDate) ||
                    (period.StartTime >= startDate && period.StartTime <= endDate) ||
                    (period.EndTime > startDate && period.EndTime <= endDate) ||
                    (period.StartTime <= endDate && period.EndTime >= endDate))
                {
                    _lastProcessedDayRestInPeriod = i;
                    dayEvents.Add(period);
                }
            }
            return dayEvents;
        }

        /// <summary>
        /// Gets list of break events in a given time range (both in and partially in range)
        /// </summary>
        private IList<TimesheetCalculatorBreak> GetBreakEventsBetween(DateTime startDate, DateTime endDate)
        {
            var breakEvents  = new List<TimesheetCalculatorBreak>();
            // Zero-length breaks are not skipped here, unlike zero-length rests.
            for (var i = _lastProcessedBrakeInPeriod; i < _periodBreakEvents.Count; i++)
            {
                var period = _periodBreakEvents[i];
                if (period.StartTime > endDate)
                {
                    return breakEvents;
                }

                // These tests use >= on end times, so a break ending exactly at startDate is
                // taken, where a rest with the same times would not be.
                if ((period.StartTime <= startDate && period.EndTime >= startDate) ||
                    (period.StartTime >= startDate && period.StartTime <= endDate) ||
                    (period.EndTime >= startDate && period.EndTime <= endDate) ||
                    (period.StartTime <= endDate && period.EndTime >= endDate))
                {
                    _lastProcessedBrakeInPeriod = i;
                    breakEvents.Add(period);
                }
            }
            return breakEvents;
        }
        
        /// <summary>
        ///  Checks whether a non-driving, non-work activity overlaps any of the given day rests.
        /// </summary>
        /// <param name="skipFirstPartRest">True - if rest first parts should be ignored, False - if rest first parts should be checked as well</param>
        private bool IsDayRest(DriverActivity.ActivityTypes activityType, DateTime activityStartTime, DateTime activityEndTime, IList<TimesheetCalculatorDayRest> restEventsForPeriod, bool skipFirstPartRest)
        {
            // Driving and work never count as rest, whatever they overlap.
            if (activityType == DriverActivity.ActivityTypes.Driving || activityType == DriverActivity.ActivityTypes.Work)
            {
                return false;
            }
            foreach (var restEvent in restEventsForPeriod)
            {
                if (skipFirstPartRest && restEvent.IsRestFirstPart)
                {
                    continue;
                }

                // Only a positive overlap counts. An activity from 10:00 to 11:00 against a rest
                // from 11:00 to 20:00 ends at the rest's start, so it is skipped here.
                if (activityStartTime <= restEvent.StartTime && activityEndTime <= restEvent.StartTime)
                {
                    continue;
                }

                if (activityStartTime >= restEvent.EndTime && activityEndTime >= restEvent.EndTime)
                {
                    continue;
                }

                return true;
            }
            return false;
        }
    }
}
