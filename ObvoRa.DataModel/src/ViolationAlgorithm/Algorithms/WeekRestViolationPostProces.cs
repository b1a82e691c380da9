/*
 * Tries to clear a weekly-rest violation by inserting extra weekly rests and re-running the core
 * algorithm on the extended list. One strategy walks backward from the violation to a regular
 * weekly rest that contains a long enough gap free of rest events, and adds one full regular rest
 * ending where that gap ends. The other takes gaps inside short rests within the violation window
 * and adds them as reduced rests until the spacing check passes. After a run, Violations and
 * AlgorithmEvents hold the core's results, so read them only after calling a Try method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestViolationPostProces
    {
        /// <summary>
        /// Filled from the core after a Try method runs it; the first Try method sets both to null
        /// before any early return.
        /// </summary>
        private List<IDriverViolation> _violation;
        private List<BaseEvent> _algorithmEvents;
        private readonly WeekRestViolationAlgoCore _weekRestViolationAlgoCore;
        private readonly IWeekRestViolationChecker _weekRestViolationChecker;

        public WeekRestViolationPostProces(WeekRestViolationAlgoCore weekRestViolationAlgoCore, IWeekRestViolationChecker weekRestViolationChecker)
        {
            _weekRestViolationAlgoCore = weekRestViolationAlgoCore;
            _weekRestViolationChecker = weekRestViolationChecker;
        }

        public IEnumerable<IDriverViolation> Violations => _violation;

        public IEnumerable<BaseEvent> AlgorithmEvents => _algorithmEvents;

        public List<WeeklyRestActivity> TryToPreventViolationByAddingRedundandRegularRestBeforeViolation(DateTime violationStartTime, DateTime violationEndTime,
            List<WeeklyRestActivity> weeklyRestsUnique, List<WeeklyRestActivity> weeklyRestsSplitted, List<BaseEvent> originalAlgorithmEvents)
        {
            // Cleared first so that an early return exposes null results rather than those of an
            // earlier call.
            _violation = null;
            _algorithmEvents = null;

            // Events are sorted by start time because the SortedList helpers used further on work
            // on time-ordered lists.
            var nearestWeekRestFreePeriodBefore = BackwardFindNearestWeekRestFreePeriodOfTime(violationStartTime, violationEndTime,
                weeklyRestsUnique, originalAlgorithmEvents.OrderBy(i => i.StartTime).ToList());

            // No usable gap was found, so the split rests come back unchanged and Violations stays
            // null.
            if (nearestWeekRestFreePeriodBefore == null)
                return weeklyRestsSplitted;

            var lastValidPeriodEnd = nearestWeekRestFreePeriodBefore.EndTime;

            // Clamped so that the added rest never ends after the violation window.
            if (lastValidPeriodEnd > violationEndTime)
                lastValidPeriodEnd = violationEndTime;

            // Example: a gap ending on day 1 and a violation starting on day 23 give 1 + 21 = 22 <
            // 23, so no rest is added.
            if (lastValidPeriodEnd.AddDays(21d) < violationStartTime)
                return weeklyRestsSplitted;

            // The added rest spans WeeklyRegularRestTime backward from the gap end, which the
            // search guaranteed is at least that long.
            var redundandRestStartTime = lastValidPeriodEnd - WeeklyRegularRestActivity.WeeklyRegularRestTime;

            var redundandRestEndTime = lastValidPeriodEnd;

            var weeklyRegularRestActivity = new WeeklyRegularRestActivity
            {
                StartTime = redundandRestStartTime,
                EndTime = redundandRestEndTime,
                RestActivityEndTime = nearestWeekRestFreePeriodBefore.RestActivityEndTime,
                IsAddedRedundandRest = true
            };

            // A copy is extended, so the caller's list is left as it was; the returned list keeps
            // the added rest last, while the core gets a time-sorted copy.
            var addedWeeklyRestActivities = new List<WeeklyRestActivity>(weeklyRestsSplitted) { weeklyRegularRestActivity };
            var addedWeeklyRestActivitiesOrdered = addedWeeklyRestActivities.OrderBy(i => i.StartTime).ToList();

            _weekRestViolationAlgoCore.Processs(addedWeeklyRestActivitiesOrdered);
            _algorithmEvents = _weekRestViolationAlgoCore.AlgorithmEvents.Cast<BaseEvent>().ToList();
            _violation = _weekRestViolationAlgoCore.Violations.ToList();
            return addedWeeklyRestActivities;
        }

        public List<WeeklyRestActivity> TryToPreventViolationByAddingRestBelowMinValueBeforeViolation(DateTime violationStartTime, DateTime violationEndTime,
            List<ObvoRa.DataModel.Containers.DriverActivity.DriverActivity> driverActivities, List<WeeklyRestActivity> weeklyRestsSplitted, List<BaseEvent> originalAlgorithmEvents)
        {
            // Integer division truncates: a 20-day window with a 6-day maximum distance gives 3
            // gaps; a window shorter than the maximum gives 0, so nothing is added.
            var maxDistanceBetweenWeekRests = _weekRestViolationChecker.WeekRestViolationDeterminants.MaxDistanceBetweenWeekRests;
            var restsCovering = violationEndTime - violationStartTime;
            var numberOfResthousToCover = (int)(restsCovering.Ticks / maxDistanceBetweenWeekRests.Ticks);

            // Only rests shorter than MinimalWeekRestDuration, taken as hours, are candidates for
            // promotion to a reduced weekly rest.
            var rests = driverActivities.SortedListGetAllRestsBetween(violationStartTime, violationEndTime)
                .Where(i => i.Duration < new TimeSpan(_weekRestViolationChecker.MinimalWeekRestDuration, 0, 0))
                .ToList();

            // Returns null without running the core, so Violations and AlgorithmEvents keep
            // whatever an earlier call left there.
            if (!rests.Any())
                return null;

            var restsEvents = originalAlgorithmEvents
                .OrderBy(i => i.StartTime).ToList()
                .SortedListGetEventsBetweenCovering(violationStartTime, violationEndTime)
                .ToList();

            // Cast throws if any event in the window is not a RestEvent.
            var ras = new RestsActivity
            {
                Rests = restsEvents.Cast<RestEvent>().ToList()
            };

            var periodsOfTime = new List<PeriodOfTime>();
            // Gather every rest-free gap inside each short rest, treating each one as a possible
            // place for an added rest.
            foreach (var rest in rests)
            {
                periodsOfTime.AddRange(ras.GetRestFreePeriodOfTimeBetween(rest.StartTime, rest.EndTime).ToList());
            }

            // The longest gaps are taken first, not the earliest; they are then put in time order,
            // so GetRestsToAdd adds them and CheckDistance compares each one with the previous
            // entry in time order.
            var lastRestFreePeriods = periodsOfTime.OrderByDescending(x => x.Duration).Take(numberOfResthousToCover)
                .OrderBy(x => x.StartTime).ToList();

            var restsToAdd = GetRestsToAdd(violationStartTime, violationEndTime, lastRestFreePeriods);
            var addedWeeklyRestActivities = new List<WeeklyRestActivity>(weeklyRestsSplitted);
            addedWeeklyRestActivities.AddRange(restsToAdd);
            var addedWeeklyRestActivitiesOrdered = addedWeeklyRestActivities.OrderBy(i => i.StartTime).ToList();

            _weekRestViolationAlgoCore.Processs(addedWeeklyRestActivitiesOrdered);
            _algorithmEvents = _weekRestViolationAlgoCore.AlgorithmEvents.Cast<BaseEvent>().ToList();
            _violation = _weekRestViolationAlgoCore.Violations.ToList();

            return addedWeeklyRestActivities;
        }

        /// <summary>
        /// Turns each gap into a reduced rest marked as added, in the given order, and stops at the
        /// first prefix that passes CheckDistance; if none passes, every gap is returned.
        /// </summary>
        private List<WeeklyReducedRestActivity> GetRestsToAdd(DateTime startDate, DateTime endDate, List<PeriodOfTime> restFreePeriods)
        {
            List<WeeklyReducedRestActivity> resturnList = new List<WeeklyReducedRestActivity>();
            foreach (var period in restFreePeriods)
            {
                resturnList.Add(new WeeklyReducedRestActivity
                {
                    StartTime = period.StartTime,
                    EndTime = period.EndTime,
                    RestActivityEndTime = period.RestActivityEndTime,
                    IsAddedRedundandRest = true
                });

                if (CheckDistance(startDate, endDate, resturnList))
                    return resturnList;
            }
            return resturnList;
        }

        /// <summary>
        /// Example with a 6-day maximum: window days 0–14, rests ending on days 5 and 10; the gaps
        /// 0→5, 5→10 and 10→14 all fit, so it returns true.
        /// </summary>
        private bool CheckDistance(DateTime startDate, DateTime endDate, List<WeeklyReducedRestActivity> addedRests)
        {
            if (addedRests.Count == 0) return false;

            var maxDistance = _weekRestViolationChecker.WeekRestViolationDeterminants.MaxDistanceBetweenWeekRests;

            for (int i = 0; i < addedRests.Count; ++i)
            {
                // Each gap is measured from the previous added rest's RestActivityEndTime, or from
                // the window start for the first one.
                var prev = i > 0 ? addedRests[i - 1].RestActivityEndTime : startDate;
                if (addedRests[i].StartTime - prev > maxDistance)
                    return false;
            }

            // The tail gap must be strictly shorter than the maximum, while the gaps checked in
            // the loop may equal it.
            return endDate - addedRests.Last().RestActivityEndTime < maxDistance;
        }

        /// <summary>
        /// Considers only rests whose exact type is WeeklyRegularRestActivity, and starts from the
        /// last one starting at or before the violation start, then walks back to earlier ones.
        /// </summary>
        public PeriodOfTime BackwardFindNearestWeekRestFreePeriodOfTime(DateTime violationStartTime, DateTime violationEndTime, List<WeeklyRestActivity> weeklyRestsOrdered,
            List<BaseEvent> algorithmEventsOrdered)
        {
            var nextWeekRestActivity = weeklyRestsOrdered
                .Where(i => i.GetType() == typeof(WeeklyRegularRestActivity)).ToList();

            if (!nextWeekRestActivity.Any())
                return null;

            var index =
                nextWeekRestActivity.SortedListGetFirstLessOrEqualStartTimeBased(violationStartTime);

            if (index < 0)
                return null;

            for (int weekRestIndex = index; weekRestIndex >= 0; weekRestIndex--)
            {
                var weekRest = nextWeekRestActivity[weekRestIndex];
                // Events covering the rest's span are turned into rest intervals so that the gaps
                // between them can be found.
                var eventsBetween = algorithmEventsOrdered.SortedListGetEventsBetweenCovering(weekRest.StartTime, weekRest.EndTime).ToList();
                var ras = new RestsActivity { Rests = eventsBetween.Cast<RestEvent>().ToList() };
                var freePeriods = ras.GetRestFreePeriodOfTimeBetween(weekRest.StartTime, weekRest.EndTime).ToList();
                // A gap qualifies if it is at least a regular rest long, has a finite end, and a
                // regular rest starting at its start would end by the violation end; among
                // qualifying gaps the latest-starting one wins.
                var validPeriodOfTime = freePeriods.Where(i => i.Duration >= WeeklyRegularRestActivity.WeeklyRegularRestTime
                    && i.EndTime < DateTime.MaxValue && i.StartTime + WeeklyRegularRestActivity.WeeklyRegularRestTime <= violationEndTime)
                    .OrderByDescending(i => i.StartTime).ToList();
                if (validPeriodOfTime.Any())
                    return validPeriodOfTime.First();
            }
            // null tells the caller that no regular rest before the violation offers such a gap.
            return null;
        }
    }
}
