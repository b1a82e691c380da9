/*
 * Finds breaches of the daily driving limit. Daily rests and start-of-week markers are found in
 * the driver activities, and the span between two qualifying daily rests becomes a DayActivity.
 * The days are then grouped into weeks that are bounded by the start-of-week markers. Within each
 * week, days that drive more than 9 hours are counted as extensions. Each day is checked against
 * 10 hours while at most two extensions have been used, 9 hours after that, or 11 hours inside the
 * Covid-19 period. GetViolations stores the finder's events in PostAlgorithmEventsOrdered before
 * calling Processs, which reads them back from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aladdin.HASP.Envelope;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using DriverActivity = ObvoRa.DataModel.Containers.DriverActivity;
using Abstracts = ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    /// <summary>
    /// Builds day and week groupings from detected rest events and records one
    /// DailyDrivingTimeViolation per day whose driving exceeds the permissible time.
    /// </summary>
    public class DailyDrivingTimeViolationAlgo : IPostViolationProcessAlgo, IDriverViolationAlgo, IDrivingCalculationMethodSensitiveAlgo
    {
        /// <summary>
        /// Rebuilt at the start of every Processs call, so Violations reflects only the latest run.
        /// </summary>
        private List<IDriverViolation> _violation;
        /// <summary>
        /// Days built by the latest Processs run, sorted by start time and exposed as
        /// AlgorithmEvents.
        /// </summary>
        private List<DayActivity> _dayActivities;

        /// <summary>
        /// Creates fresh condition instances on each enumeration, so a changed ferry flag or
        /// minimal rest duration takes effect on the next GetViolations call.
        /// </summary>
        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get
            {
                // The minimal-rest condition is searched for only while the detected rest
                // threshold is left at its default configuration value.
                if (_minimalDetectedRestDuration == MinimalDailyRestDurationConfiguration.Duration7Godz)
                {
                    yield return new DailyMinimalRest();
                }
                yield return new DailyReducedRest();
                yield return new DailyRegularRest()
                {
                    TreatAllFerryTrainRestAsRegularDailyRest = TreatAllFerryTrainRestAsRegularDailyRest
                };
                yield return new StartOfWeek();
            }
        }

        /// <summary>
        /// Written by GetViolations and read by Processs to pick out daily rests, so Processs must
        /// not be called before this has been set.
        /// </summary>
        public List<Abstracts::BaseEvent> PostAlgorithmEventsOrdered { get; set; }

        public List<IDriverViolation> PostAlgorithmViolations { get; set; }

        public bool TreatAllFerryTrainRestAsRegularDailyRest { get; set; }

        /// <summary>
        /// Base daily limit, and the threshold above which a day counts as an extension.
        /// </summary>
        public static readonly TimeSpan PermissibleDailyDrivingTime = new TimeSpan(9, 0, 0);
        /// <summary>
        /// Limit applied while the week's extension count is still within
        /// PermissibleDailyDrivingTimeExtensionCount.
        /// </summary>
        public static readonly TimeSpan PermissibleDailyDrivingTimeExtension = new TimeSpan(10, 0, 0);
        public static readonly TimeSpan PermissibleDailyDrivingTimeCovid19Extension = new TimeSpan(11, 0, 0);
        /// <summary>
        /// Number of extended days per week that may still use the 10-hour limit.
        /// </summary>
        public static readonly int PermissibleDailyDrivingTimeExtensionCount = 2;

        public TimeSpan MinimalDetectedRestDuration
        {
            get
            {
                return _minimalDetectedRestDuration;
            }
            set
            {
                _minimalDetectedRestDuration = value;
            }
        }

        public IDrivingCalculationMethod DrivingCalculationMethod
        {
            get
            {
                return _drivingCalculationMethod;
            }
            set
            {
                _drivingCalculationMethod = value;
            }
        }

        public IEnumerable<IDriverViolation> Violations
        {
            get { return _violation; }
        }

        public IEnumerable<Abstracts::BaseEvent> AlgorithmEvents
        {
            get { return _dayActivities; }
        }

        /// <summary>
        /// Rests whose major part is shorter than this never start a day (see
        /// GetDayActivityBasedOnDailyRest).
        /// </summary>
        private TimeSpan _minimalDetectedRestDuration = MinimalDailyRestDurationConfiguration.Duration7Godz;

        /// <summary>
        /// Passed to every DayActivity, which uses it to compute DrivingTime.
        /// </summary>
        private IDrivingCalculationMethod _drivingCalculationMethod = new StandardDrivingCalculationMethod();

        /// <summary>
        /// Defaults to Include, the enum's zero value.
        /// </summary>
        public WeekBorderTimeCountingMethod TimeCountingMethod { get; set; }

        /// <summary>
        /// Include moves a day that straddles a week border into the later week when only its
        /// post-border driving pushes it over 9 hours; Cut counts only driving up to the border
        /// when deciding on an extension.
        /// </summary>
        public enum WeekBorderTimeCountingMethod
        {
            Include,
            Cut
        }

        private readonly ICovid19TimeExtensionModel _covid19TimeExtensionModel;

        public DailyDrivingTimeViolationAlgo(ICovid19TimeExtensionModel covid19TimeExtensionModel)
        {
            _covid19TimeExtensionModel = covid19TimeExtensionModel;
        }
        public IEnumerable<IDriverViolation> GetViolations(IEnumerable<DriverActivity.DriverActivity> driverActivities)
        {
            // Materialised once because the list is both searched by the finder and passed to
            // Processs.
            var driverActivitiesList = driverActivities.ToList();
            var finder = new DivingEventsFinder(AlgorithmConditions.ToList());
            var algorithmEvents = finder.GetEvents(driverActivitiesList);

            PostAlgorithmEventsOrdered = algorithmEvents.ToList();

            Processs(driverActivitiesList, algorithmEvents);
            return Violations;
        }

        [EnvelopeMethodProtectionAttributes(Protect = true)]
        public void Processs(List<DriverActivity.DriverActivity> driverActivities, List<Abstracts::BaseEvent> algorithmEvents)
        {
            // Reset before the early return, so an empty or infinite input yields an empty
            // violation list rather than a stale one.
            _violation = new List<IDriverViolation>();
            var startOfWeekEvents = new List<Abstracts::BaseEvent>();

            if (!driverActivities.Any() || driverActivities.First().IsInfiniteActivity())
            {
                return;
            }
            startOfWeekEvents.AddRange(algorithmEvents);

            startOfWeekEvents = startOfWeekEvents.OrderBy(o => o.StartTime).ToList();

            // Matches types whose direct base is DailyRestActivity, so DailyRestActivity itself
            // and deeper subclasses are not picked up.
            var algorithmEventsOrdered = PostAlgorithmEventsOrdered.FindAll(i => i.GetType().BaseType == typeof(DailyRestActivity)).Cast<DailyRestActivity>().ToList();
            // Gives the first activity a preceding rest, so the driving before the first detected
            // daily rest forms a day as well.
            AddFirstArtificialDailyRest(algorithmEventsOrdered, driverActivities);
            

            _dayActivities = GetDayActivityBasedOnDailyRest(driverActivities, algorithmEventsOrdered)
                .OrderBy(i => i.StartTime).ToList();

            // Only the start-of-week markers are kept, ordered by time, and each one opens a week.
            var startOfWeekEvents2 =
                startOfWeekEvents.FindAll(i => i.GetType() == typeof(DriverActivity.AlgorithmArtefacts.StartOfWeekActivity)).OrderBy(o => o.StartTime);

            var weeks = CreateWeekActivities(_dayActivities, startOfWeekEvents2.ToList());
            if (TimeCountingMethod == WeekBorderTimeCountingMethod.Include)
            {
                // move day into next week if day surpases weok border and its driving time before border is not exceeding long daytime, but after border is
                for (var i = weeks.Count - 1; i > 0; i--)
                {
                    // Walks backwards over adjacent week pairs, so a day moved into week i is not
                    // examined again when the pair (i-1, i) is handled.
                    var previousWeek = weeks[i - 1];
                    var currentWeek = weeks[i];
                    
                    if (previousWeek.DayActivities.Any())
                    {
                        var possibleBorderedDayActivity = previousWeek.DayActivities.Last();
                        // Example: 8h driven before the border and 2h after gives a cut of 8h and
                        // a total of 10h, so the day is moved into the next week.
                        if (GetDrivingTimeCutToEndOfWeek(possibleBorderedDayActivity, previousWeek.EndTime) <=
                            PermissibleDailyDrivingTime && possibleBorderedDayActivity.DrivingTime > PermissibleDailyDrivingTime)
                        {
                            MoveBorderedDayActivityToNextWeek(previousWeek, currentWeek);
                        }
                    }
                }
            }

            foreach (var week in weeks)
            {
                // Extension numbering restarts in every week.
                var drivingTimeExtensionCount = 0;
                foreach (var dayActivity in week.DayActivities)
                {
                    // The counter is incremented before the check, so the third extended day sees
                    // count 3 and is held to 9 hours.
                    if (DrivingTimeExtensionOccured(dayActivity, week.EndTime))
                    {
                        drivingTimeExtensionCount++;
                        dayActivity.DailyDrivingTimeExtensionNo = drivingTimeExtensionCount;
                    }
                    var violation = ChcekViolation(dayActivity, drivingTimeExtensionCount);
                    if (violation != null)
                    {
                        _violation.Add(violation);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a reduced daily rest that is forced to end where the first activity starts, or
        /// where it ends if its start is unbounded. Nothing is added when both ends are unbounded.
        /// </summary>
        private void AddFirstArtificialDailyRest(List<DailyRestActivity> algorithmEventsOrdered, List<DriverActivity.DriverActivity> driverActivities)
        {
            var firstDriverActivity = driverActivities.First();
            
            if (firstDriverActivity.StartTime > DateTime.MinValue)
            {
                algorithmEventsOrdered.Add((DailyRestActivity)DailyReducedRest.DailyRestActivityEndDateForced(
                    firstDriverActivity
                        .StartTime));
                return;
            }

            if (firstDriverActivity.EndTime < DateTime.MaxValue)
            {
                algorithmEventsOrdered.Add((DailyRestActivity)DailyReducedRest.DailyRestActivityEndDateForced(
                    firstDriverActivity
                        .EndTime));
            }
        }

        /// <summary>
        /// Moves the latest-starting day of the earlier week into the later one, but only when it
        /// really runs past the earlier week's end.
        /// </summary>
        private void MoveBorderedDayActivityToNextWeek(WeekWithDayActivities currentwWeekActivity, WeekWithDayActivities nextWeekActivity)
        {
            var lastDayActivity = currentwWeekActivity.DayActivities.OrderBy(i => i.StartTime).LastOrDefault();
            if (lastDayActivity == null)
            {
                return;
            }

            if (lastDayActivity.EndTime > currentwWeekActivity.EndTime)
            {
                currentwWeekActivity.DayActivities.Remove(lastDayActivity);
                nextWeekActivity.DayActivities.Add(lastDayActivity);
                // Re-sorted because the moved day starts before the days already in the later
                // week.
                nextWeekActivity.DayActivities = nextWeekActivity.DayActivities.OrderBy(i => i.StartTime).ToList();
            }
        }

        /// <summary>
        /// Each start-of-week marker opens a week. A day belongs to the week in which it starts.
        /// </summary>
        private List<WeekWithDayActivities> CreateWeekActivities(List<DayActivity> dayActivities, List<Abstracts::BaseEvent> startOfWeekEvents)
        {
            var weeks = new List<WeekWithDayActivities>();

            var oneWeekTimeSpan = new TimeSpan(7, 0, 0, 0);
            foreach (var startOfWeekEvent in startOfWeekEvents)
            {
                // When GetNextEventEndTime gives no value, the week is closed at seven days after
                // its start.
                var endTime = startOfWeekEvents.GetNextEventEndTime(startOfWeekEvent) ?? startOfWeekEvent.StartTime + oneWeekTimeSpan;
                var selectedDayActivities = dayActivities.SortedListGetEventsBetween(startOfWeekEvent.StartTime, endTime, SearchMode.StartTimeBased);

                var weekActivity = new WeekWithDayActivities()
                {
                    StartTime = startOfWeekEvent.StartTime,
                    EndTime = endTime,
                    DayActivities = selectedDayActivities
                };
                weeks.Add(weekActivity);
            }

            return weeks;
        }

        /// <summary>
        /// Each qualifying daily rest opens a day that runs from the rest's end up to the start of
        /// the next rest, or without limit for the last rest.
        /// </summary>
        private List<DayActivity> GetDayActivityBasedOnDailyRest(IEnumerable<DriverActivity.DriverActivity> activities, List<DailyRestActivity> dailyRestsUnsorted)
        {
            var dayActivities = new List<DayActivity>();
            // Sorted because SortedListGetEventsBetween is given an ordered list.
            var sortedActivities = activities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            // Rests are ordered by their most significant part and then by Duration, so rests
            // sharing the same main part sit together with the shortest first.
            var dailyRests = dailyRestsUnsorted.Where(x => DailyRestDescription.GetRestDurationMajorPartOnly(x, DateTime.MaxValue) >= MinimalDetectedRestDuration).OrderBy(i => i.MostSignificantPartStartTime).ThenBy(i => i.Duration).ToList();

            foreach (var dailyRest in dailyRests)
            {
                var nextDailyRest = dailyRests.GetNextEvent(dailyRest);
                // When the rest GetNextEvent returns has the same most significant part, this one
                // is skipped, so the same period does not produce two days.
                if (AreDailyRestEquals(dailyRest, nextDailyRest))
                {
                    continue;
                }
                var day = new DayActivity(_drivingCalculationMethod);

                var startTime = dailyRest.EndTime;

                var endTime = GetNextDailyRestStartTime(nextDailyRest);

                day.DayActivities = sortedActivities.SortedListGetEventsBetween(startTime, endTime, SearchMode.StartTimeBased);

                // The day ends with its last activity that is neither rest nor no-data. A day with
                // no such activity gets zero length at the rest's end.
                var lastActivity = day.DayActivities.LastOrDefault(i => i.Type != DriverActivity.DriverActivity.ActivityTypes.NoData && i.Type != DriverActivity.DriverActivity.ActivityTypes.Rest);
                day.StartTime = startTime;
                day.EndTime = lastActivity != null ? lastActivity.EndTime : startTime;
                dayActivities.Add(day);
            }
            return dayActivities;
        }

        /// <summary>
        /// For a split regular rest, the day runs until the second part starts, so the first part
        /// stays inside the day. A null next rest yields DateTime.MaxValue.
        /// </summary>
        private DateTime GetNextDailyRestStartTime(Abstracts::BaseEvent nextDailyRest)
        {
            if (nextDailyRest is DailyPartialRegularRestActivity)
            {
                return ((DailyPartialRegularRestActivity) nextDailyRest).SecondPartRestStartTime;
            }
            return nextDailyRest?.StartTime ?? DateTime.MaxValue;
        }

        private bool AreDailyRestEquals(DailyRestActivity dailyRest, DailyRestActivity nextDailyRest)
        {
            if (dailyRest == null || nextDailyRest == null)
            {
                return false;
            }
            return dailyRest.MostSignificantPartStartTime == nextDailyRest.MostSignificantPartStartTime &&
                   dailyRest.MostSignificantPartEndTime == nextDailyRest.MostSignificantPartEndTime;
        }

        /// <summary>
        /// Example: outside the Covid period, a count of 2 gives 10h and a count of 3 gives 9h. A
        /// count of 0 also gives 10h, which matters only when the day's full driving exceeds what
        /// was counted.
        /// </summary>
        public TimeSpan GetPermissibleDailyDrivingTime(DateTime dayStartTime, int drivingTimeExtensionCount)
        {
            // Inside the Covid period, the 11-hour limit applies whatever the extension count.
            if (_covid19TimeExtensionModel.IsDayInConvid19ExtensionPeriod(dayStartTime, false))
            {
                return PermissibleDailyDrivingTimeCovid19Extension;
            }

            if (drivingTimeExtensionCount <= PermissibleDailyDrivingTimeExtensionCount)
            {
                return PermissibleDailyDrivingTimeExtension;
            }

            return PermissibleDailyDrivingTime;
        }

        /// <summary>
        /// Returns null when driving is within the limit. Otherwise the violation spans the day's
        /// total driving, and its size is the excess.
        /// </summary>
        private IDriverViolation ChcekViolation(DayActivity dayActivity, int drivingTimeExtensionCount)
        {
            var permissibleDailyDrivingTime = GetPermissibleDailyDrivingTime(dayActivity.StartTime, drivingTimeExtensionCount);
            var drivingTime = dayActivity.DrivingTime;
            if (drivingTime <= permissibleDailyDrivingTime)
            {
                return null;
            }

            var violationStartTime = dayActivity.TotalDrivingStartTime;
            var violationEndTime = dayActivity.TotalDrivingEndTime;
            // MaxDayBreakTime is the longest rest or no-data activity lying wholly between the
            // day's start and end, or zero when there is none.
            return new DailyDrivingTimeViolation()
            {
                ViolationStartTime = violationStartTime,
                ViolationEndTime = violationEndTime,
                ViolationSize = GetViolationSize(drivingTime, permissibleDailyDrivingTime),
                PermissibleDailyDrivingTime = permissibleDailyDrivingTime,
                MaxDayBreakTime =
                    dayActivity.DayActivities.Where(x => (x.Type == DriverActivity.DriverActivity.ActivityTypes.Rest || x.Type == DriverActivity.DriverActivity.ActivityTypes.NoData) &&
                        x.StartTime >= dayActivity.StartTime && x.EndTime <= dayActivity.EndTime).Select(x => x.Duration).DefaultIfEmpty(TimeSpan.Zero).Max()
            };
        }

        /// <summary>
        /// Days inside the Covid period never count as extensions, so they do not use up the weekly
        /// allowance.
        /// </summary>
        private bool DrivingTimeExtensionOccured(DayActivity dayActivity, DateTime? endOfWeek)
        {
            if (_covid19TimeExtensionModel.IsDayInConvid19ExtensionPeriod(dayActivity.StartTime, false))
            {
                return false;
            }

            var drivingTime = dayActivity.DrivingTime;

            // In Cut mode, driving after the week border is ignored, so a day that exceeds 9 hours
            // only after the border is not counted as an extension in the earlier week.
            if (TimeCountingMethod == WeekBorderTimeCountingMethod.Cut)
            {
                drivingTime = GetDrivingTimeCutToEndOfWeek(dayActivity, endOfWeek);
            }

            if (drivingTime <= PermissibleDailyDrivingTime)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counts driving that ends by the border in full and clips any driving that crosses it.
        /// Example: 7h finished before a Monday 00:00 border plus a 22:00–02:00 stint gives 7h + 2h
        /// = 9h.
        /// </summary>
        private TimeSpan GetDrivingTimeCutToEndOfWeek(DayActivity dayActivity, DateTime? endOfWeek)
        {
            if (!endOfWeek.HasValue)
            {
                return dayActivity.DrivingTime;
            }

            var drivingTime = dayActivity.GetDrivingTime(i => i.EndTime <= endOfWeek.Value);
            foreach (var drivingActivity in dayActivity.GetDrivingActivities(i => i.StartTime < endOfWeek.Value && i.EndTime > endOfWeek.Value))
            {
                drivingTime += endOfWeek.Value - drivingActivity.StartTime;
            }

            return drivingTime;
        }

        /// <summary>
        /// A positive result, since it is only called once driving exceeds the permissible time.
        /// </summary>
        private TimeSpan GetViolationSize(TimeSpan drivingTime, TimeSpan permissibleDrivingTime)
        {
            return drivingTime - permissibleDrivingTime;
        }

        /// <summary>
        /// A week range with the days assigned to it. Its DayActivities list is replaced when a
        /// bordered day is moved in.
        /// </summary>
        private class WeekWithDayActivities : Abstracts::BaseEvent
        {
            public List<DayActivity> DayActivities { get; set; }

            public override Abstracts::EventType EventType
            {
                get { return Abstracts::EventType.WeekWithDayActivities; }
            }
        }
    }
}
