/*
 * Computes, for one driver at one check moment, how much driving time is left, how long the
 * current rests have lasted, how many reduced rests and driving extensions remain, when the next
 * rests are due, and which weekly recompenses are still open. The constructor converts the check
 * moment to UTC and loads the driver's whole activity list once. Each query then combines that
 * list with events fetched from the violation retriever and with limits taken from violation
 * algorithm objects built on demand. Week boundaries are worked out in local time by
 * GetWeekFirstDay and converted back to UTC for event queries. When no driver is given, most
 * methods return the full permissible limit, zero, an empty list or null instead of reading any
 * history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.ViolationAlgorithm;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverAvailableTimeModel
    {
        /// <summary>
        /// May be null; each public method checks it and falls back to limits or empty results
        /// instead of loading events.
        /// </summary>
        private readonly Driver _driver;
        /// <summary>
        /// Held in UTC and compared directly with activity and event times; it is converted to
        /// local time only where day or week boundaries are needed.
        /// </summary>
        private readonly DateTime _checkDateTime;
        /// <summary>
        /// Crew mode makes GetRemainingReducedRestCount return 0, makes
        /// GetMinimalNextDailyRestDuration return the reduced rest time, and switches
        /// GetMaxNextDailyRest to the crew border time.
        /// </summary>
        private readonly bool _isCrew;
        private readonly IModelCreator _modelCreator;
        private readonly IViolationRetriever _violationRetriever;
        /// <summary>
        /// Every activity of the driver over the whole date range, or an empty list without a
        /// driver; the sorted-list helpers are called on it directly, so they rely on the order the
        /// loader returns.
        /// </summary>
        private readonly List<DriverActivity> _driverActivities;
        /// <summary>
        /// Second-to-last loaded activity, or null when fewer than two were loaded;
        /// GetCurrentRestTime also starts its walk from this same index.
        /// </summary>
        private DriverActivity _lastActivity;

        public DriverAvailableTimeModel(Driver driver, DateTime checkDateTime, bool isCrew, IModelCreator modelCreator,
            IViolationRetriever violationRetriever, IActivitiesLoader _activitiesLoader)
        {
            _driver = driver;
            // Converted once here so that every later comparison uses the same UTC instant.
            _checkDateTime = checkDateTime.ConvertToUniversalTime();
            _isCrew = isCrew;
            _modelCreator = modelCreator;
            // The MinValue to MaxValue range loads the driver's full history, which the weekly,
            // two-week and break sums then filter themselves.
            _driverActivities = (driver != null) ?_activitiesLoader.LoadActivities(driver, DateTime.MinValue,
                DateTime.MaxValue, true) : new List<DriverActivity>();
            _violationRetriever = violationRetriever;

            if (_driver != null && _driverActivities.Count > 1)
            {
                // With five loaded activities this picks index 3, skipping the final entry.
                _lastActivity = _driverActivities[_driverActivities.Count - 2];
            }
        }


        /// <summary>
        /// Returns the smaller of the driving left before a break is due and the driving left in
        /// the current day, never below zero. For example, with a limit of 4h30 since the last
        /// break, 3h already driven since then and 2h of daily driving left, the break side gives
        /// 1h30, which is returned.
        /// </summary>
        public TimeSpan GetRemainingDrivingTime()
        {
            var drivingWithoutBreakViolationAlgo =
                new DrivingWithoutBreakViolationAlgo(new Covid19TimeExtensionModel(_modelCreator));

            if (_driver == null)
            {
                // Without a driver there is no driving to subtract, so the full limit for the
                // local check day is returned.
                return drivingWithoutBreakViolationAlgo.GetMaxDrivingWithoutBreakForDay(_checkDateTime.ConvertToLocalTime());
            }


            var modelEvents = _violationRetriever.LoadAllEvents(_driver,
                new List<EventType> { EventType.LongBreakActivity, EventType.PartialBreakActivity });


            // Only breaks whose formal rest ended before the check moment count; among breaks with
            // the same start, the highest BreakTypeOrderIndex is taken as last.
            var lastBreak = modelEvents.Select(x => x.Event)
                .Cast<BreakEvent>()
                .Where(x => x.FormalRestEndDate < _checkDateTime)
                .OrderBy(i => i.StartTime).ThenBy(i => i.BreakTypeOrderIndex)
                .LastOrDefault();
            // Decides which activities count as driving, according to the out-of-scope work
            // configuration.
            var compute = GetDrivingCalculationMethod();

            // Sorted by start and then end, then cast to BaseEvent, which is the list type the
            // break algorithm takes.
            var drivingActivities = _driverActivities.Where(i => compute.IsDriving(i)).OrderBy(i =>i.StartTime).ThenBy(i =>i.EndTime)
                .ToList<BaseEvent>();
            // With no earlier break, MinValue makes every driving activity in the history count
            // toward the sum.
            var eventsBetween =
                drivingWithoutBreakViolationAlgo.GetDrivingTimeBeteweenBreaks(lastBreak?.EndTime ?? DateTime.MinValue,
                    nextBreakEnd: null, drivingActivities);
            // The limit is looked up for the end of the last break, or for the check moment when
            // there is none, and the summed driving ticks are subtracted from it.
            var remainingDrivingWithoutBreak = drivingWithoutBreakViolationAlgo.GetMaxDrivingWithoutBreakForDay(lastBreak?.EndTime ?? _checkDateTime) -
                                               new TimeSpan(eventsBetween.Sum(x => x.Duration.Ticks));

            var remainingDailyDrivingTime = GetRemainingDailyDrivingTime();
            // The daily remainder is already clamped at zero by GetRemainingDailyDrivingTime, so
            // it can be returned as is.
            if (remainingDailyDrivingTime < remainingDrivingWithoutBreak)
            {
                return remainingDailyDrivingTime;
            }


            return remainingDrivingWithoutBreak > TimeSpan.Zero ? remainingDrivingWithoutBreak : TimeSpan.Zero;
        }
        /// <summary>
        /// Ignores the driver's history and gives the same limit that the driver-less branch of
        /// GetRemainingDrivingTime returns.
        /// </summary>
        public TimeSpan GetMaxDrivingTime()
        {
            var drivingWithoutBreakViolationAlgo =
                new DrivingWithoutBreakViolationAlgo(new Covid19TimeExtensionModel(_modelCreator));
            return drivingWithoutBreakViolationAlgo.GetMaxDrivingWithoutBreakForDay(_checkDateTime.ConvertToLocalTime());
        }
        public int GetMaxDailyDrivingTimeExtension()
        {
            return DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtensionCount;
        }


        /// <summary>
        /// Counts the daily driving extensions still allowed this week. The highest
        /// DailyDrivingTimeExtensionNo among day activities that start in the week is taken as the
        /// number already used; if the permissible count is P and the highest number found is 1, P
        /// minus 1 is returned, and any result below zero becomes 0.
        /// </summary>
        public int GetDailyDrivingTimeExtension()
        {
            if (_driver == null) return DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtensionCount;

            var weekFirsDateTime = GetWeekFirstDay(_checkDateTime);

            if (weekFirsDateTime == null) return DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtensionCount;

            // Seven days after the local Monday midnight is the next Monday midnight, so the
            // window covers the whole week.
            var weekLastDateTime = weekFirsDateTime.Value.AddDays(7);

            if (weekLastDateTime < _checkDateTime) return DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtensionCount;

            // Both week bounds are converted to UTC before the query because the stored events use
            // UTC times.
            var modelEvents = _violationRetriever.LoadEventsStartsInPeriod(_driver,
                new List<EventType> { EventType.DayActivity },
                weekFirsDateTime.Value.ConvertToUniversalTime(), weekLastDateTime.ConvertToUniversalTime());

            var dayActivities = modelEvents.Select(x => x.Event).Cast<DayActivity>();
            var currentMaximumDailyDrivingTimeExtensionCount = 0;

            foreach (var dayActivity in dayActivities)
            {
                if (dayActivity.DailyDrivingTimeExtensionNo > currentMaximumDailyDrivingTimeExtensionCount)
                {
                    currentMaximumDailyDrivingTimeExtensionCount = dayActivity.DailyDrivingTimeExtensionNo;
                }
            }

            var remainingDrivingTimeExtensionNumber =
                DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtensionCount -
                currentMaximumDailyDrivingTimeExtensionCount;

            if (remainingDrivingTimeExtensionNumber <= 0) return 0;
            return remainingDrivingTimeExtensionNumber;
        }

        /// <summary>
        /// Subtracts the driving already done in the current day from GetMaxDailyDrivingTime. The
        /// current day is the latest day activity that started at or before the check moment; if
        /// none exists, or it started more than 24 hours before the check, the full maximum is
        /// returned. For example, a maximum of 10h with 2h30 driven gives 7h30, and 11h driven
        /// gives zero.
        /// </summary>
        public TimeSpan GetRemainingDailyDrivingTime()
        {
            TimeSpan maxDailyDrivingTime = GetMaxDailyDrivingTime();
            if (_driver == null) return maxDailyDrivingTime;


            var modelEvents = _violationRetriever.LoadAllEvents(_driver, new List<EventType> { EventType.DayActivity });

            var lastDayActivity = modelEvents.Select(x => x.Event)
                .Cast<DayActivity>().Where(x => x.StartTime <= _checkDateTime).OrderBy(i => i.StartTime).LastOrDefault();
            if (lastDayActivity == null || lastDayActivity.StartTime.AddDays(1) < _checkDateTime)
                return maxDailyDrivingTime;

            var method = GetDrivingCalculationMethod();
            // First keeps the activities that start within the day activity's span, then narrows
            // them to those covering the range from the day start to the check moment.
            var eventsBetween = _driverActivities.ToList().SortedListGetEventsBetween(
                    startDate: lastDayActivity.StartTime,
                    endDate: lastDayActivity.EndTime,
                    searchMode: SearchMode.StartTimeBased).ToList()
                .SortedListGetEventsBetweenCovering(startDate: lastDayActivity.StartTime, endDate: _checkDateTime);

            // Each driving activity contributes its DurationBetween the day start and the check
            // moment, so only that window is counted.
            var sum = new TimeSpan(eventsBetween.Where(x => method.IsDriving(x)).Sum(i => i.DurationBetween(lastDayActivity.StartTime, _checkDateTime).Ticks));
            var remainingDailyDrivingTime = maxDailyDrivingTime - sum;
            return remainingDailyDrivingTime > TimeSpan.Zero ? remainingDailyDrivingTime : TimeSpan.Zero;
        }

        /// <summary>
        /// Picks the latest day activity that has already ended by the check moment and asks for
        /// the limit at its start with its extension number. Without such a day, it asks for the
        /// limit at the check moment with zero extensions.
        /// </summary>
        public TimeSpan GetMaxDailyDrivingTime()
        {
            var dailyDrivingTimeViolationAlgo = new DailyDrivingTimeViolationAlgo(new Covid19TimeExtensionModel(_modelCreator));
            if (_driver == null) return dailyDrivingTimeViolationAlgo.GetPermissibleDailyDrivingTime(_checkDateTime, 0);


            var modelEvents = _violationRetriever.LoadAllEvents(_driver, new List<EventType> { EventType.DayActivity });

            var lastDayActivity = modelEvents.Select(x => x.Event)
                .Cast<DayActivity>().Where(x => x.EndTime <= _checkDateTime).OrderBy(i => i.StartTime).LastOrDefault();
            if (lastDayActivity == null)
                return dailyDrivingTimeViolationAlgo.GetPermissibleDailyDrivingTime(_checkDateTime, 0);

            return dailyDrivingTimeViolationAlgo.GetPermissibleDailyDrivingTime(lastDayActivity.StartTime, lastDayActivity.DailyDrivingTimeExtensionNo);
        }

        /// <summary>
        /// Computes weekly driving left as the permissible weekly time for the local
        /// Monday-to-Sunday week minus the driving inside that week, clamped at zero. It then
        /// returns the smaller of that and the two-week remainder.
        /// </summary>
        public TimeSpan GetRemainingWeekDrivingTime()
        {
            var weeklyDrivingTimeViolationAlgo =
                new OneWeekDrivingTimeViolationAlgo(new Covid19TimeExtensionModel(_modelCreator));

            var weekFirstDateTime = GetWeekFirstDay(_checkDateTime);
            if (weekFirstDateTime == null)
                return weeklyDrivingTimeViolationAlgo.GetPermissibleWeeklyDrivingTime(DateTime.MinValue, DateTime.MinValue);
            // Without a driver, the full weekly allowance is returned and the two-week check is
            // skipped.
            if (_driver == null)
                return weeklyDrivingTimeViolationAlgo.GetPermissibleWeeklyDrivingTime(weekFirstDateTime.Value, weekFirstDateTime.Value.AddDays(6));


            var weekLastDateTime = weekFirstDateTime.Value.AddDays(7);

            // Despite its name, this holds the driving calculation method, not a list of
            // activities.
            var driverActivities = GetDrivingCalculationMethod();
            var eventsBetween = _driverActivities.SortedListGetEventsBetweenCovering(startDate: weekFirstDateTime.Value.ConvertToUniversalTime(), endDate: weekLastDateTime.ConvertToUniversalTime());

            // Each driving activity counts only for its DurationBetween the UTC week bounds, so
            // activities crossing a boundary add just their part inside the week.
            var sum = new TimeSpan(eventsBetween.Where(x => driverActivities.IsDriving(x))
                .Sum(i => i.DurationBetween(weekFirstDateTime.Value.ConvertToUniversalTime(), weekLastDateTime.ConvertToUniversalTime()).Ticks));
            var remainingWeeklyDrivingTime = weeklyDrivingTimeViolationAlgo.GetPermissibleWeeklyDrivingTime(weekFirstDateTime.Value, weekFirstDateTime.Value.AddDays(6)) - sum;

            remainingWeeklyDrivingTime = remainingWeeklyDrivingTime > TimeSpan.Zero ? remainingWeeklyDrivingTime : TimeSpan.Zero;

            // The two-week remainder can be the tighter limit even when weekly time is still left.
            var remainingTwoWeekDrivingTime = GetRemainingTwoWeekDrivingTime();
            if (remainingTwoWeekDrivingTime < remainingWeeklyDrivingTime)
            {
                return remainingTwoWeekDrivingTime;
            }

            return remainingWeeklyDrivingTime;
        }

        /// <summary>
        /// Computes two-week driving left over the 14 days that begin at the previous week's
        /// Monday, clamped at zero.
        /// </summary>
        public TimeSpan GetRemainingTwoWeekDrivingTime()
        {
            var twoWeekDrivingTimeViolationAlgo =
                new TwoWeekDrivingTimeViolationAlgo(new Covid19TimeExtensionModel(_modelCreator));

            var weekFirstDateTime = GetWeekFirstDay(_checkDateTime);
            if (weekFirstDateTime == null)
                return twoWeekDrivingTimeViolationAlgo.GetPermissibleWeeklyDrivingTime(DateTime.MinValue, DateTime.MinValue);
            // A Wednesday check whose week starts on Monday the 13th moves the window start to
            // Monday the 6th, and the window then ends at Monday the 20th.
            weekFirstDateTime = weekFirstDateTime.Value.AddDays(-7);

            if (_driver == null)
                return twoWeekDrivingTimeViolationAlgo.GetPermissibleWeeklyDrivingTime(weekFirstDateTime.Value, weekFirstDateTime.Value.AddDays(6 + 7));

            var weekLastDateTime = weekFirstDateTime.Value.AddDays(7 + 7);

            var driverActivities = GetDrivingCalculationMethod();
            var eventsBetween = _driverActivities.SortedListGetEventsBetweenCovering(startDate: weekFirstDateTime.Value.ConvertToUniversalTime(), endDate: weekLastDateTime.ConvertToUniversalTime());

            var sum = new TimeSpan(eventsBetween.Where(x => driverActivities.IsDriving(x))
                .Sum(i => i.DurationBetween(weekFirstDateTime.Value.ConvertToUniversalTime(), weekLastDateTime.ConvertToUniversalTime()).Ticks));
            var remainingTwoWeekDrivingTime = twoWeekDrivingTimeViolationAlgo.GetPermissibleWeeklyDrivingTime(DateTime.MinValue, DateTime.MinValue) - sum;
            return remainingTwoWeekDrivingTime > TimeSpan.Zero ? remainingTwoWeekDrivingTime : TimeSpan.Zero;
        }

        /// <summary>
        /// Walks backward from the second-to-last activity and adds up the Rest and NoData
        /// durations until it meets any other type. For example, Drive, Rest 30m, NoData 10m, Rest
        /// 20m, followed by the final entry, gives 1h. Without a driver or with fewer than two
        /// activities, the result is zero.
        /// </summary>
        public TimeSpan GetCurrentRestTime()
        {
            if (_driver == null || _driverActivities.Count <= 1) return TimeSpan.Zero;

            TimeSpan duration = TimeSpan.Zero;
            for (int i = _driverActivities.Count - 2; i >= 0; i--)
            {
                if (_driverActivities[i].Type != DriverActivity.ActivityTypes.NoData
                    && _driverActivities[i].Type != DriverActivity.ActivityTypes.Rest)
                {
                    return duration;
                }

                duration += _driverActivities[i].Duration;
            }

            return duration;
        }

        /// <summary>
        /// Returns how long the current daily rest has lasted at the check moment, or null when
        /// there is no driver or no daily rest covers the instant one minute before the check. Six
        /// kinds of daily rest that started up to the check moment are considered, and the latest
        /// one is used.
        /// </summary>
        public TimeSpan? GetCurrentDailyRestTime()
        {
            if (_driver == null) return null;

            var modelEvents = _violationRetriever.LoadEventsStartsInPeriod(_driver,
                new List<EventType>
                {
                    EventType.DailyCrewIrregularRestActivity, EventType.DailyCrewRegularRestActivity,
                    EventType.DailyMinimalRestActivity,
                    EventType.DailyPartialRegularRestActivity, EventType.DailyReducedRestActivity,
                    EventType.DailyRegularRestActivity
                },
                DateTime.MinValue, _checkDateTime);

            var lastDailyRestActivity = modelEvents.Select(x => x.Event)
                .Cast<Containers.DriverActivity.DailyRest.DailyRestActivity>().Where(x => x.IsTimeOnRest(_checkDateTime.AddMinutes(-1))).OrderBy(i => i.StartTime)
                .LastOrDefault();

            // A partial regular rest is measured from the start of its second part; while the
            // check is still inside the first part, the result is zero.
            if (lastDailyRestActivity is Containers.DriverActivity.DailyRest.DailyPartialRegularRestActivity dailyPartialRegularRestActivity)
            {
                if (_checkDateTime >= dailyPartialRegularRestActivity.StartTime &&
                    _checkDateTime < dailyPartialRegularRestActivity.FirstPartRestEndTime)
                {
                    return TimeSpan.Zero;
                }

                return _checkDateTime - dailyPartialRegularRestActivity.SecondPartRestStartTime;
            }

            // Lifted nullable arithmetic gives null when no rest matched; otherwise, a rest that
            // started at 20:00 with a check at 23:30 gives 3h30.
            return _checkDateTime - lastDailyRestActivity?.StartTime;
        }

        /// <summary>
        /// Applies the same approach as GetCurrentDailyRestTime to the three weekly rest kinds,
        /// always measuring from the rest start; the result is null without a driver or a matching
        /// rest.
        /// </summary>
        public TimeSpan? GetCurrentWeeklyRestTime()
        {
            if (_driver == null) return null;

            var modelEvents = _violationRetriever.LoadEventsStartsInPeriod(_driver,
                new List<EventType>
                {
                    EventType.WeeklyReducedRestActivity, EventType.WeeklyRegularRestActivity,
                    EventType.WeeklyPartialRegularRestActivity
                }, DateTime.MinValue, _checkDateTime);

            var lastWeekRestActivity = modelEvents.Select(x => x.Event)
                .Cast<Containers.DriverActivity.WeeklyRest.WeeklyRestActivity>().Where(x => x.IsTimeOnRest(_checkDateTime.AddMinutes(-1))).OrderBy(i => i.StartTime)
                .LastOrDefault();

            return _checkDateTime - lastWeekRestActivity?.StartTime;
        }

        /// <summary>
        /// Returns the local Monday midnight of the week that contains the given UTC moment.
        /// DayOfWeek numbers Sunday as 0, so Wednesday (3) moves back 2 days and Sunday moves back
        /// 6.
        /// </summary>
        private DateTime? GetWeekFirstDay(DateTime? utcDateTime)
        {
            if (utcDateTime == null)
                return null;

            var localDateTime = utcDateTime.Value.ConvertToLocalTime();

            if (localDateTime.DayOfWeek == DayOfWeek.Monday)
            {
                return localDateTime.Date;
            }

            return localDateTime.Date.AddDays(localDateTime.DayOfWeek ==
                                              DayOfWeek.Sunday
                ? -6
                : -((int)localDateTime.DayOfWeek - 1));
        }

        public DateTime? GetLastActivityDate() => _lastActivity?.EndTime;

        /// <summary>
        /// Fixed allowance, independent of driver and date.
        /// </summary>
        public int GetMaxRemainingReducedRestCount()
        {
            return DailyRestViolationCompute.PermissibleDailyReducedRestPerWeekCount;
        }

        /// <summary>
        /// Counts the reduced daily rests still allowed this week. The highest
        /// DailyReducedRestNumber among reduced rests that started in the week and really ended
        /// before the check moment is taken as the number used, and any result below zero becomes
        /// 0.
        /// </summary>
        public int GetRemainingReducedRestCount()
        {
            if (_isCrew) return 0;
            if (_driver == null) return DailyRestViolationCompute.PermissibleDailyReducedRestPerWeekCount;

            var weekFirsDateTime = GetWeekFirstDay(_checkDateTime);

            if (weekFirsDateTime == null)
                return DailyRestViolationCompute.PermissibleDailyReducedRestPerWeekCount;

            var weekLastDateTime = weekFirsDateTime.Value.AddDays(7);

            if (weekLastDateTime < _checkDateTime) return DailyRestViolationCompute.PermissibleDailyReducedRestPerWeekCount;

            var modelEvents = _violationRetriever.LoadEventsStartsInPeriod(_driver,
                new List<EventType> { EventType.DailyReducedRestActivity },
                weekFirsDateTime.Value.ConvertToUniversalTime(), weekLastDateTime.ConvertToUniversalTime());

            var dayActivities = modelEvents.Select(x => x.Event)
                .Cast<Containers.DriverActivity.DailyRest.DailyReducedRestActivity>()
                .Where(x => x.RealRestEndTime < _checkDateTime);

            var currentUsedPermissibleDailyReducedRest = 0;

            foreach (var dailyReducedRestActivity in dayActivities)
            {
                if (dailyReducedRestActivity.DailyReducedRestNumber > currentUsedPermissibleDailyReducedRest)
                {
                    currentUsedPermissibleDailyReducedRest = dailyReducedRestActivity.DailyReducedRestNumber;
                }
            }

            var remainingDailyReducedRestNumber =
                DailyRestViolationCompute.PermissibleDailyReducedRestPerWeekCount - currentUsedPermissibleDailyReducedRest;

            if (remainingDailyReducedRestNumber <= 0) return 0;
            return remainingDailyReducedRestNumber;
        }
        

        /// <summary>
        /// Crews always get the reduced duration; a non-crew driver gets it only while
        /// GetRemainingReducedRestCount is above zero, and gets the regular duration otherwise.
        /// </summary>
        public TimeSpan GetMinimalNextDailyRestDuration()
        {
            if (GetRemainingReducedRestCount() > 0 || _isCrew)
                return Containers.DriverActivity.DailyRest.DailyReducedRestActivity
                    .DailyReducedRestTime;
            return Containers.DriverActivity.DailyRest.DailyRegularRestActivity
                .DailyRegularRestTime;
        }

        /// <summary>
        /// Returns the regular weekly rest time when any weekly rest that ended before the check
        /// moment, belongs to the current or previous week, and lasted at least the regular time;
        /// otherwise it returns the reduced time. Without a driver, the reduced time is returned.
        /// </summary>
        public TimeSpan GetMinimalNextWeekRestDuration()
        {
            if (_driver == null)
                return Containers.DriverActivity.WeeklyRest.WeeklyReducedRestActivity
                    .WeeklyReducedRestTime;

            var weekFirsDateTime = GetWeekFirstDay(_checkDateTime);

            if (weekFirsDateTime == null)
                return Containers.DriverActivity.WeeklyRest.WeeklyReducedRestActivity
                    .WeeklyReducedRestTime;

            var previousWeekFirstDay = weekFirsDateTime.Value.AddDays(-7);
            var modelEvents = _violationRetriever.LoadAllEvents(_driver,
                new List<EventType> { EventType.WeeklyReducedRestActivity, EventType.WeeklyRegularRestActivity, EventType.WeeklyPartialRegularRestActivity});

            var restedInTheCurrentWeek = modelEvents.Select(x => x.Event)
                .Cast<Containers.DriverActivity.WeeklyRest.WeeklyRestActivity>()
                .Where(x => x.EndTime < _checkDateTime &&
                            (x.FirstDayOfWeekTheRestBelongsTo == weekFirsDateTime.Value.ConvertToUniversalTime() ||
                             x.FirstDayOfWeekTheRestBelongsTo == previousWeekFirstDay.ConvertToUniversalTime())).Any(x=>x.RestDuration >= Containers.DriverActivity.WeeklyRest.WeeklyRegularRestActivity
                               .WeeklyRegularRestTime);

            if (restedInTheCurrentWeek)
                return Containers.DriverActivity.WeeklyRest.WeeklyRegularRestActivity
                    .WeeklyRegularRestTime;
            return Containers.DriverActivity.WeeklyRest.WeeklyReducedRestActivity
                .WeeklyReducedRestTime;
        }

        /// <summary>
        /// Takes the local Sunday of the check week, passes it through Truncate and ToDayLastTime,
        /// and converts the result to UTC.
        /// </summary>
        public DateTime? GetWeekLastDay()
        {
            var weekFirsDateTime = GetWeekFirstDay(_checkDateTime);

            if (weekFirsDateTime == null)
                return null;

            return weekFirsDateTime.Value.AddDays(6).Truncate().ToDayLastTime().ConvertToUniversalTime();
        }

        /// <summary>
        /// Finds the latest time by which the next weekly rest must happen. Starting from the end
        /// of the last weekly rest that ended before the check moment, the maximum distance between
        /// weekly rests is added repeatedly until the result is no longer before the check. The
        /// result is null without a driver or a usable rest end.
        /// </summary>
        public DateTime? GetMaxNextWeekRest()
        {
            if (_driver == null) return null;

            var modelEvents = _violationRetriever.LoadAllEvents(_driver,
                new List<EventType> { EventType.WeeklyReducedRestActivity , EventType.WeeklyRegularRestActivity , EventType.WeeklyPartialRegularRestActivity });

            var lastWeekRestActivity = modelEvents.Select(x => x.Event)
                .Cast<Containers.DriverActivity.WeeklyRest.WeeklyRestActivity>().Where(x => x.EndTime < _checkDateTime).OrderBy(i => i.StartTime)
                .LastOrDefault();


            if (lastWeekRestActivity == null || lastWeekRestActivity.EndTime == DateTime.MaxValue) return null;

            // The maximum distance comes from determinants built from the bus service deviation
            // configuration.
            var periodProvider = ViolationAlgorithmFactory.CreateWeekRestViolationDeterminants(_modelCreator
                .Create<Configurations.BusServiceDeviationConfiguration, Configurations.ConfigurationName>().Value);

            if (lastWeekRestActivity.RestActivityEndTime == DateTime.MaxValue) return null;

            var maxNextWeekRestTime = lastWeekRestActivity.RestActivityEndTime + periodProvider.MaxDistanceBetweenWeekRests;

            // With distance D and a rest ending at T, a check later than T+D moves the result to
            // T+2D, and so on.
            while (maxNextWeekRestTime < _checkDateTime) 
                maxNextWeekRestTime = maxNextWeekRestTime + periodProvider.MaxDistanceBetweenWeekRests;

            var weekLastDateTime = GetWeekLastDay();

            // A deadline that falls within the current week is returned as is.
            if (weekLastDateTime == null || maxNextWeekRestTime <= weekLastDateTime.Value)
                return maxNextWeekRestTime;


            var weekFirsDateTime = GetWeekFirstDay(_checkDateTime);
            var previousWeekFirstDay = weekFirsDateTime.Value.AddDays(-7);

            var modelEvents2 = _violationRetriever.LoadAllEvents(_driver,
                new List<EventType> { EventType.WeeklyReducedRestActivity, EventType.WeeklyRegularRestActivity, EventType.WeeklyPartialRegularRestActivity});

            // Counts the weekly rests of the current or previous week that ended before the check
            // moment; with at most one, the deadline is capped at the week's last moment.
            var restedInTheCurrentWeek = modelEvents2.Select(x => x.Event)
                .Cast<Containers.DriverActivity.WeeklyRest.WeeklyRestActivity>()
                .Where(x => x.EndTime < _checkDateTime &&
                            (x.FirstDayOfWeekTheRestBelongsTo == weekFirsDateTime.Value.ConvertToUniversalTime() ||
                             x.FirstDayOfWeekTheRestBelongsTo == previousWeekFirstDay.ConvertToUniversalTime())).Count();

            if (restedInTheCurrentWeek <= 1) return weekLastDateTime;


            return maxNextWeekRestTime;
        }

        /// <summary>
        /// Returns when the next daily rest must start at the latest. It uses the latest daily rest
        /// whose real end is before the check moment, and returns null when there is none or its
        /// end is open.
        /// </summary>
        public DateTime? GetMaxNextDailyRest()
        {
            if (_driver == null) return null;

            var modelEvents = _violationRetriever.LoadAllEvents(_driver,
                new List<EventType>
                {
                    EventType.DailyCrewIrregularRestActivity,
                    EventType.DailyCrewRegularRestActivity,
                    EventType.DailyMinimalRestActivity,
                    EventType.DailyPartialRegularRestActivity,
                    EventType.DailyReducedRestActivity,
                    EventType.DailyRegularRestActivity
                });

            var lastDailyRestActivity = modelEvents.Select(x => x.Event)
                .Cast<Containers.DriverActivity.DailyRest.DailyRestActivity>().Where(x => x.RealRestEndTime < _checkDateTime).OrderBy(i => i.StartTime)
                .LastOrDefault();

            if (lastDailyRestActivity == null) return null;
            if (_isCrew)
            {
                // Crew: rest end plus the crew border time minus the reduced rest time.
                if (lastDailyRestActivity.EndTime < DateTime.MaxValue)
                    return lastDailyRestActivity.EndTime + DailyRestViolationCompute.CrewDailyRestBorderTime -
                           Containers.DriverActivity.DailyRest.DailyReducedRestActivity
                               .DailyReducedRestTime;
            }
            else
            {
                // For example, a rest ending at 06:00 with a minimal next rest of R gives 06:00
                // the next day minus R.
                if (lastDailyRestActivity.EndTime < DateTime.MaxValue)
                    return lastDailyRestActivity.EndTime.AddDays(1) - GetMinimalNextDailyRestDuration();
            }

            return null;
        }

        /// <summary>
        /// Lists the reduced weekly rests that ended before the check moment and still lack a
        /// completed recompense, newest first. The walk stops at the first rest whose recompense
        /// deadline has already passed, so older rests are not examined.
        /// </summary>
        public List<PendingWeekRecompense> GetPendingRecompense()
        {
            var result = new List<PendingWeekRecompense>();
            if (_driver == null) return result;

            var weekRestActivities = _violationRetriever.LoadAllEvents(_driver,
                new List<EventType> { EventType.WeeklyReducedRestActivity });

            var reducedRests = weekRestActivities.Select(x => x.Event)
                .Cast<Containers.DriverActivity.WeeklyRest.WeeklyReducedRestActivity>()
                .Where(x => x.RealRestEndTime < _checkDateTime).OrderByDescending(i => i.StartTime);

            var finder = new WeekRestRecompenseFinderAlgo();

            foreach (var reducedRest in reducedRests)
            {
                if (finder.GetMaximumEndTimeToAccomplishRecompensate(reducedRest) < _checkDateTime) return result;

                // All recompense activities of the driver are loaded again on each pass of the
                // loop.
                var executedRecompenses = _violationRetriever.LoadEventsStartsInPeriod(_driver,
                    new List<EventType> { EventType.WeekRecompenseActivity }, DateTime.MinValue, DateTime.MaxValue);

                // A rest counts as recompensed when a recompense linked to its start time ended
                // before the check moment.
                if (executedRecompenses.Select(x => x.Event)
                    .Cast<Containers.DriverActivity.WeeklyRest.WeekRecompenseActivity>().Any(x=>x.RestStartTimeTheRecompenseBelongsTo
                          == reducedRest.StartTime && x.RecompenseEndTime < _checkDateTime)) continue;

                // Owed time is the regular weekly time minus the reduced rest's duration; for
                // example, 45 hours against a 30-hour rest gives 15 hours.
                result.Add(new PendingWeekRecompense()
                {
                    RecompenseTime = Containers.DriverActivity.WeeklyRest.WeeklyRegularRestActivity
                        .WeeklyRegularRestTime - reducedRest.Duration,
                    RecompenseDeadline = finder.GetMaximumEndTimeToAccomplishRecompensate(reducedRest)
                });
            }

            return result;
        }

        /// <summary>
        /// Reads the out-of-scope work configuration on every call and builds the method that
        /// decides which activities count as driving.
        /// </summary>
        private IDrivingCalculationMethod GetDrivingCalculationMethod()
        {
            var outOfScopeInterprete = _modelCreator
                .Create<Configurations.OutOfScopeWorkConfiguration, Configurations.ConfigurationName>().Value;
            var drivingCalculationMethodFactory = new DrivingCalculationMethodFactory()
                { DrivingInOutOfScopeIterpretedAsWork = outOfScopeInterprete };
            return drivingCalculationMethodFactory.GetDrivingCalculationMethod();
        }

        /// <summary>
        /// Time still owed for one reduced weekly rest and the deadline for compensating it.
        /// </summary>
        public class PendingWeekRecompense
        {
            public TimeSpan RecompenseTime { get; set; }
            public DateTime RecompenseDeadline { get; set; }
        }
    }
}
