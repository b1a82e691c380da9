/*
 * Marks already-detected driving-time and late daily rest violations as mobility package
 * violations instead of creating new ones. Processs pulls break, day, weekly rest and place-end
 * events from the supplied lists, then runs three marking passes. The driving passes send each
 * violation of up to one hour to a test for a following reduced weekly rest, and each one of up to
 * two hours to a stricter test that also checks the break and, optionally, the country. The daily
 * rest pass runs last because it reads flags set by the daily driving pass. Both Post properties
 * must be set before Processs is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.ViolationsCharges;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class MarkMobilityPackageViolationsAlgo : IPostViolationProcessAlgo, IDriverViolationAlgo
    {
        public IEnumerable<EventCondition> AlgorithmConditions => new List<EventCondition>();

        /// <summary>
        /// Violations and AlgorithmEvents are always empty; the effect of this class is the flags
        /// it sets on objects in PostAlgorithmViolations.
        /// </summary>
        public IEnumerable<IDriverViolation> Violations => new List<IDriverViolation>();

        public IEnumerable<BaseEvent> AlgorithmEvents => new List<BaseEvent>();

        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }
        public List<IDriverViolation> PostAlgorithmViolations { get; set; }
        /// <summary>
        /// When false, the two-hour test accepts as soon as the rest and break checks pass, without
        /// the country lookup.
        /// </summary>
        public bool CheckCountryOnMobilityPackageViolation { get; set; }

        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            var breakEvents = PostAlgorithmEventsOrdered.FindAll(i => i.GetType() == typeof(LongBreakActivity) || i.GetType() == typeof(PartialBreakActivity)).Cast<BreakEvent>().ToList();
            var dayActivities = PostAlgorithmEventsOrdered.FindAll(i => i.GetType() == typeof(DayActivity)).Cast<DayActivity>().ToList();
            // Only types whose direct base is WeeklyRestActivity are kept, so WeeklyRestActivity
            // itself and deeper subclasses are excluded; sorting by start time supports the index
            // lookups below.
            var weeklyRests = (PostAlgorithmEventsOrdered.FindAll(i => i.GetType().BaseType == typeof(WeeklyRestActivity)).OrderBy(i => i.StartTime)).Cast<WeeklyRestActivity>().ToList();
            // Only End place entries are kept, including subclasses of DriverPlace.
            var driverPlaces = (algorithmEventsOrdered.FindAll(i => i.GetType() == typeof(DriverPlace) || i.GetType().IsSubclassOf(typeof(DriverPlace))).Cast<DriverPlace>().Where(x => x.EntryType == DriverPlace.PlaceEntryType.End).OrderBy(x => x.StartTime)).ToList();
            MarkAsMobilityPackageDailyDrivingViolation(dayActivities, weeklyRests, breakEvents, driverPlaces);
            MarkAsMobilityPackageWeeklyDrivingViolation(dayActivities, weeklyRests, breakEvents, driverPlaces);
            MarkAsMobilityPackageDailyRestViolation();
        }

        private void MarkAsMobilityPackageDailyRestViolation()
        {
            // This query is lazy and is re-evaluated on each use below, so it sees the flags the
            // daily driving pass has just set.
            var dailyDrivingTimeViolation = PostAlgorithmViolations.Where(x => x is DailyDrivingTimeViolation && x.IsMobilityPackageViolation).Cast<DailyDrivingTimeViolation>();

            // Only late-rest violations at or after the mobility package cutoff (converted to UTC)
            // that are not crew work are considered; a flag is only ever set to true here, never
            // cleared.
            foreach (var dailyRestReceivedTooLateViolation in PostAlgorithmViolations.Where(x => x.ViolationStartTime >= DateTimeLocalUtcConverter.ConvertToUniversalTime(ViolationAmountsChangesHistory.MobilityPackage) && x is DayliRestReceivedTooLateViolation).Cast<DayliRestReceivedTooLateViolation>().Where(x => !x.IsCrewWork))
            {
                // A marked daily driving violation qualifies when its end falls inside the rest
                // violation, bounds included.
                if(dailyDrivingTimeViolation.FirstOrDefault(x => x.ViolationEndTime >= dailyRestReceivedTooLateViolation.ViolationStartTime && x.ViolationEndTime <= dailyRestReceivedTooLateViolation.ViolationEndTime) != null)
                {
                    dailyRestReceivedTooLateViolation.IsMobilityPackageViolation = true;
                }
            }
        }

        private void MarkAsMobilityPackageDailyDrivingViolation(List<DayActivity> dayActivities, List<WeeklyRestActivity> weeklyRests, List<BreakEvent> breakEvents, List<DriverPlace> driverPlaces)
        {
            foreach (var dailyDrivingTimeViolation in PostAlgorithmViolations.Where(x => x.ViolationStartTime >= DateTimeLocalUtcConverter.ConvertToUniversalTime(ViolationAmountsChangesHistory.MobilityPackage) && x is DailyDrivingTimeViolation).Cast<DailyDrivingTimeViolation>())
            {
                // A violation of exactly one hour takes the one-hour test; 1:30 goes to the
                // two-hour test, while 2:15 matches neither branch and keeps its current flag.
                if (dailyDrivingTimeViolation.ViolationSize <= new TimeSpan(1, 0, 0))
                {
                    dailyDrivingTimeViolation.IsMobilityPackageViolation = IsMobilityPackageOneHourViolation(dailyDrivingTimeViolation, dayActivities, weeklyRests);
                }
                else if (dailyDrivingTimeViolation.ViolationSize <= new TimeSpan(2, 0, 0))
                {
                    dailyDrivingTimeViolation.IsMobilityPackageViolation = IsMobilityPackageTwoHoursViolation(dailyDrivingTimeViolation, dayActivities, weeklyRests, breakEvents, driverPlaces);
                }
            }
        }

        private void MarkAsMobilityPackageWeeklyDrivingViolation(List<DayActivity> dayActivities, List<WeeklyRestActivity> weeklyRests, List<BreakEvent> breakEvents, List<DriverPlace> driverPlaces)
        {
            foreach (var weeklyDrivingTimeViolation in PostAlgorithmViolations.Where(x => x.ViolationStartTime >= DateTimeLocalUtcConverter.ConvertToUniversalTime(ViolationAmountsChangesHistory.MobilityPackage) && x is OneWeekDrivingTimeViolation).Cast<OneWeekDrivingTimeViolation>())
            {
                // The same size bands as the daily pass apply here to weekly driving violations.
                if (weeklyDrivingTimeViolation.ViolationSize <= new TimeSpan(1, 0, 0))
                {
                    weeklyDrivingTimeViolation.IsMobilityPackageViolation = IsMobilityPackageOneHourViolation(weeklyDrivingTimeViolation, dayActivities, weeklyRests);

                }
                else if (weeklyDrivingTimeViolation.ViolationSize <= new TimeSpan(2, 0, 0))
                {
                    weeklyDrivingTimeViolation.IsMobilityPackageViolation = IsMobilityPackageTwoHoursViolation(weeklyDrivingTimeViolation, dayActivities, weeklyRests, breakEvents, driverPlaces);
                }
            }
        }

        private bool IsMobilityPackageOneHourViolation(BaseViolation violation, List<DayActivity> dayActivities, List<WeeklyRestActivity> weeklyRests)
        {
            if (violation.ViolationStartTime < DateTimeLocalUtcConverter.ConvertToUniversalTime(ViolationAmountsChangesHistory.MobilityPackage))
            {
                return false;
            }
            // The day is located by the violation's end time; each lookup helper returns -1 when
            // nothing qualifies.
            var dayActivityIndex = dayActivities.SortedListGetFirstLessOrEqualStartTimeBased(violation.ViolationEndTime);
            if (dayActivityIndex == -1)
            {
                return false;
            }
            var selectedDayActivity = dayActivities[dayActivityIndex];
            var weeklyRestIndex = weeklyRests.SortedListGetFirstGreatOrEqualStartTimeBased(selectedDayActivity.EndTime);
            if (weeklyRestIndex == -1)
            {
                return false;
            }
            var selectedWeeklyRest = weeklyRests[weeklyRestIndex];
            // If another day activity starts before that weekly rest, the violating day is not
            // directly followed by the rest, so the excess is not marked.
            if (dayActivityIndex + 1 < dayActivities.Count && dayActivities[dayActivityIndex + 1].StartTime < selectedWeeklyRest.StartTime)
            {
                return false;
            }
            // A one-hour excess needs the following rest to reach only the reduced weekly rest
            // length.
            if (selectedWeeklyRest.Duration < WeeklyReducedRestActivity.WeeklyReducedRestTime)
            {
                return false;
            }
            return true;
        }

        private bool IsMobilityPackageTwoHoursViolation(BaseViolation violation, List<DayActivity> dayActivities, List<WeeklyRestActivity> weeklyRests, List<BreakEvent> breaks, List<DriverPlace> driverPlaces)
        {
            if (violation.ViolationStartTime < DateTimeLocalUtcConverter.ConvertToUniversalTime(ViolationAmountsChangesHistory.MobilityPackage))
            {
                return false;
            }
            // Unlike the one-hour test, the day here is located by the violation's start time.
            var dayActivityIndex = dayActivities.SortedListGetFirstLessOrEqualStartTimeBased(violation.ViolationStartTime);
            if (dayActivityIndex == -1)
            {
                return false;
            }
            var selectedDayActivity = dayActivities[dayActivityIndex];
            var weeklyRestIndex = weeklyRests.SortedListGetFirstGreatOrEqualStartTimeBased(selectedDayActivity.EndTime);
            if (weeklyRestIndex == -1)
            {
                return false;
            }
            var selectedWeeklyRest = weeklyRests[weeklyRestIndex];
            if (dayActivityIndex + 1 < dayActivities.Count && dayActivities[dayActivityIndex + 1].StartTime < selectedWeeklyRest.StartTime)
            {
                return false;
            }
            // A two-hour excess needs a full regular weekly rest, not just a reduced one.
            if (selectedWeeklyRest.Duration < WeeklyRegularRestActivity.WeeklyRegularRestTime)
            {
                return false;
            }

            // These two bounds mark the gap between driving blocks where the backward driving sum
            // first exceeds the violation size; see the trace at
            // GetLastDrivingActivityTimeBeforeBreak.
            var activityBeforeBreak = GetLastDrivingActivityTimeBeforeBreak(selectedDayActivity, violation);
            var activityAfterBreak = GetFirstDrivingActivityTimeAfterBreak(selectedDayActivity, violation);

            // The longest merged activity of any type lying wholly inside that gap is taken, with
            // the merge treating no data and rest as one type.
            var longestRest = selectedDayActivity.DayActivities.MergeSameTypes(DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSameTypes).Where(x => x.StartTime >= activityBeforeBreak && x.EndTime <= activityAfterBreak).OrderByDescending(x => x.Duration).FirstOrDefault();

            // If no activity lies inside the gap, or the longest one is shorter than the second
            // partial break, the test fails.
            if (longestRest == null || longestRest.Duration < SecondPartialBreakActivity.SecondPartialBreakTime)
            {
                return false;
            }

            if (!CheckCountryOnMobilityPackageViolation)
            {
                return true;
            }

            var driverPlace = driverPlaces.SortedListGetFirstLessStartTimeBased(selectedWeeklyRest.FormalRestEndDate);

            if (driverPlace == -1)
            {
                return false;
            }

            var selectedDriverPlace = driverPlaces[driverPlace];

            // The place entry must start at or after the day's driving end and carry the Poland
            // code from NationalityCodesConverter.
            if (selectedDriverPlace.StartTime < selectedDayActivity.TotalDrivingEndTime || selectedDriverPlace.NationCode != NationalityCodesConverter.PolandCountryCode)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Walks the day's driving activities from last to first, adding up durations, and at the
        /// first index where the sum exceeds the violation size returns the end of the preceding
        /// activity. Example: blocks of 3h, 4h, 1h and 1h30 with a 2h violation; 1h30 is not over,
        /// adding 1h gives 2h30 at index 2, so the end of the 4h block is returned. If the sum is
        /// not exceeded above index 0, the day's end is returned.
        /// </summary>
        private DateTime GetLastDrivingActivityTimeBeforeBreak(DayActivity dayActivity, BaseViolation violation)
        {
            var drivingActivities = dayActivity.GetDrivingActivities();
            var toatlTime = TimeSpan.Zero;

            for (var index = drivingActivities.Count - 1; index >= 1; index--)
            {
                toatlTime = toatlTime + drivingActivities[index].Duration;
                if (toatlTime > violation.ViolationSize )
                {
                    return drivingActivities[index - 1].EndTime;
                }
                
            }

            return dayActivity.EndTime;
        }

        /// <summary>
        /// Uses the same backward sum, but also checks index 0 and returns the start of the block
        /// where the sum is exceeded; in the example above, that is the start of the 1h block. When
        /// the sum never exceeds the size, both methods return the day's end.
        /// </summary>
        private DateTime GetFirstDrivingActivityTimeAfterBreak(DayActivity dayActivity, BaseViolation violation)
        {
            var drivingActivities = dayActivity.GetDrivingActivities();
            var toatlTime = TimeSpan.Zero;

            for (var index = drivingActivities.Count - 1; index >= 0; index--)
            {
                toatlTime = toatlTime + drivingActivities[index].Duration;
                if (toatlTime > violation.ViolationSize)
                {
                    return drivingActivities[index].StartTime;
                }

            }

            return dayActivity.EndTime;
        }
    }
}
