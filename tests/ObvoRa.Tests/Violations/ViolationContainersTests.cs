/*
 * Exercises the in-memory activity, event and violation containers without a database: overlap
 * merging, event equality and cloning, rest-length rules, day sums, the daily driving algorithm,
 * stored-violation equality, JSON round trips and vehicle lock merging. Times are built as hour
 * offsets from one UTC midnight, so the expected values read as hours of that day. In the
 * algorithm test the event finder is driven by the algorithm's own conditions, and the events it
 * returns are set as the ordered post-algorithm events before Processs runs over the same
 * activities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.ViolationAlgorithm;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;
using Xunit;
using ActivityTypes = ObvoRa.DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes;

namespace ObvoRa.Tests.Violations
{
    public class ViolationContainersTests
    {
        /// <summary>
        /// Offsets may be negative or exceed 24 and reach into neighbouring days; for example, -48
        /// is two days earlier.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// TypeNameHandling.All writes the concrete type into the JSON. The stored-content test
        /// relies on this to get DailyDrivingTimeViolation and WeeklyReducedRestActivity back
        /// rather than their base types.
        /// </summary>
        private static readonly JsonSerializerSettings AllTypes = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };

        private static DriverActivity Activity(ActivityTypes type, double fromHour, double toHour)
        {
            return new DriverActivity { Type = type, StartTime = Day.AddHours(fromHour), EndTime = Day.AddHours(toHour) };
        }

        [Fact]
        public void OverlapMergeGivesEachStretchToTheMajorActivity()
        {
            var work = Activity(ActivityTypes.Work, 8, 12);
            // Driving 9-10 lies inside Work 8-12, and Rest 12-13 only touches it, so the work is
            // cut into 8-9 and 10-12 around the driving.
            var merged = new OverlappingActivityMerge().Merge(new List<DriverActivity> { work, Activity(ActivityTypes.Driving, 9, 10), Activity(ActivityTypes.Rest, 12, 13) });

            Assert.Equal("Work Driving Work Rest", string.Join(" ", merged.Select(x => x.Type)));
            Assert.Equal(new[] { 8, 9, 10, 12 }, merged.Select(x => x.StartTime.Hour));
            Assert.Equal(new[] { 9, 10, 12, 13 }, merged.Select(x => x.EndTime.Hour));
            // The merge returns new pieces: the input work activity keeps its 8-12 span, so the
            // caller's list is left as it was.
            Assert.NotSame(work, merged[0]);
            Assert.Equal(8, work.StartTime.Hour);
            Assert.Equal(12, work.EndTime.Hour);
        }

        [Fact]
        public void OverlapMergeCutsAnOpenNoDataAroundRealActivity()
        {
            // A NoData spanning the whole DateTime range around Rest 0-2 is expected to split into
            // three pieces: from MinValue to the rest's start, the rest itself, and from the
            // rest's end to MaxValue.
            var noData = new DriverActivity { Type = ActivityTypes.NoData, StartTime = DateTime.MinValue, EndTime = DateTime.MaxValue };
            var merged = new VehicleOverlappingActivityMerge().Merge(new List<DriverActivity> { noData, Activity(ActivityTypes.Rest, 0, 2) });

            Assert.Equal(3, merged.Count);
            Assert.Equal(DateTime.MinValue, merged[0].StartTime);
            Assert.Equal(Day, merged[0].EndTime);
            Assert.Equal(ActivityTypes.Rest, merged[1].Type);
            Assert.Equal(DateTime.MaxValue, merged[2].EndTime);
        }

        [Fact]
        public void EventsAreEqualByKindAndTimes()
        {
            var regular = new DailyRegularRestActivity { StartTime = Day, EndTime = Day.AddHours(12) };
            // Both instances share type and times, so the set keeps only one. A reduced rest with
            // the same times is still absent, so Equals and GetHashCode take the concrete kind
            // into account.
            var set = new HashSet<BaseEvent> { regular, new DailyRegularRestActivity { StartTime = Day, EndTime = Day.AddHours(12) } };

            Assert.Single(set);
            Assert.DoesNotContain(new DailyReducedRestActivity { StartTime = Day, EndTime = Day.AddHours(12) }, set);
            // AreEqual, unlike Equals, matches a regular rest and a reduced rest over identical
            // times, and it answers false when given null.
            Assert.True(BaseEvent.AreEqual(regular, new DailyReducedRestActivity { StartTime = Day, EndTime = Day.AddHours(12) }));
            Assert.False(BaseEvent.AreEqual(regular, null));

            // Clone yields a separate object: moving the clone's end to hour 13 leaves the
            // original at hour 12.
            var clone = (DailyRegularRestActivity)regular.Clone();
            clone.EndTime = Day.AddHours(13);
            Assert.Equal(Day.AddHours(12), regular.EndTime);
        }

        [Fact]
        public void RestLengthsFollowRegulation561()
        {
            // The fixed rest thresholds in hours: 11 regular and 9 reduced daily, 12 for a split
            // daily rest, 45 regular and 24 reduced weekly.
            Assert.Equal(TimeSpan.FromHours(11), DailyRegularRestActivity.DailyRegularRestTime);
            Assert.Equal(TimeSpan.FromHours(9), DailyReducedRestActivity.DailyReducedRestTime);
            Assert.Equal(TimeSpan.FromHours(12), DailyPartialRegularRestActivity.DailyPartialRegularRestTime);
            Assert.Equal(TimeSpan.FromHours(45), WeeklyRegularRestActivity.WeeklyRegularRestTime);
            Assert.Equal(TimeSpan.FromHours(24), WeeklyReducedRestActivity.WeeklyReducedRestTime);

            // A split rest must last 9 hours from the start of its second part.
            var split = new DailyPartialRegularRestActivity { StartTime = Day, FirstPartRestEndTime = Day.AddHours(3), SecondPartRestStartTime = Day.AddHours(8), EndTime = Day.AddHours(20) };
            // The second part starts at hour 8, so 8 + 9 = 17, which is three hours before the
            // recorded end at 20.
            Assert.Equal(Day.AddHours(17), split.FormalRestEndDate);
            // The second part is treated as the most significant one. A split rest does not count
            // as reduced, while a plain reduced rest does.
            Assert.Equal(Day.AddHours(8), split.MostSignificantPartStartTime);
            Assert.False(split.IsReducedRest);
            Assert.True(new DailyReducedRestActivity().IsReducedRest);

            // A ferry entry inside the rest moves the required end by its length.
            var ferry = new DailyRegularRestActivity { StartTime = Day, EndTime = Day.AddHours(14), FerryTrainEntryStartTime = Day.AddHours(2), FerryTrainEntryDuration = TimeSpan.FromHours(1) };
            // Start 0 plus 11 regular hours plus the 1-hour ferry entry gives hour 12, two hours
            // before the actual end at 14.
            Assert.Equal(Day.AddHours(12), ferry.FormalRestEndDate);
        }

        [Fact]
        public void ReducedWeeklyRestRecompenseIsTheShortfallToFortyFiveHours()
        {
            var reduced = new WeeklyReducedRestActivity { StartTime = Day, EndTime = Day.AddHours(30) };
            Assert.Equal(TimeSpan.FromHours(30), reduced.RestDuration);
            // The recompense is 45 - 30 = 15 hours.
            Assert.Equal(TimeSpan.FromHours(15), reduced.GetRecompenseDuration());
            // A 50-hour rest is longer than 45, so the shortfall is clamped to zero instead of
            // going negative.
            Assert.Equal(TimeSpan.Zero, new WeeklyReducedRestActivity { StartTime = Day, EndTime = Day.AddHours(50) }.GetRecompenseDuration());
        }

        [Fact]
        public void DayActivityCountsDrivingAndWorkingTime()
        {
            // DayActivity takes its driving calculation method in the constructor; the standard
            // method is used here.
            var day = new DayActivity(new StandardDrivingCalculationMethod())
            {
                StartTime = Day.AddHours(6),
                EndTime = Day.AddHours(18),
                DayActivities = new List<DriverActivity> { Activity(ActivityTypes.Driving, 6, 10), Activity(ActivityTypes.Rest, 10, 11), Activity(ActivityTypes.Work, 11, 12), Activity(ActivityTypes.Driving, 12, 18) }
            };

            // Driving is 4 + 6 = 10 hours. Working time is 11 because it adds the 1-hour work and
            // leaves out the 1-hour rest.
            Assert.Equal(TimeSpan.FromHours(10), day.DrivingTime);
            Assert.Equal(TimeSpan.FromHours(11), day.WorkingTime);
            Assert.Equal(Day.AddHours(6), day.TotalDrivingStartTime);
            Assert.Equal(Day.AddHours(18), day.TotalDrivingEndTime);
            // The predicate keeps only activities that end by hour 12; among those, the driving
            // runs 6-10, which gives 4 hours.
            Assert.Equal(TimeSpan.FromHours(4), day.GetDrivingTime(x => x.EndTime <= Day.AddHours(12)));
        }

        /// <summary>
        /// Answers false for every day, so no day in this test falls inside the extension period.
        /// </summary>
        private class NoCovidExtension : ICovid19TimeExtensionModel
        {
            public bool IsDayInConvid19ExtensionPeriod(DateTime dayDate, bool extendPeriodToWeeks) => false;
        }

        [Fact]
        public void ElevenHoursOfDrivingBetweenDailyRestsExceedTheExtendedLimitByOneHour()
        {
            // Driving 6-11 and 11.75-17.75 adds up to 11 hours, split only by a 45-minute rest, so
            // both drives belong to one day. The rest from 17.75 to 30 (12.25 hours) closes that
            // day, and the next day drives 9 hours.
            var activities = new List<DriverActivity>
            {
                Activity(ActivityTypes.Rest, -48, 6), Activity(ActivityTypes.Driving, 6, 11), Activity(ActivityTypes.Rest, 11, 11.75),
                Activity(ActivityTypes.Driving, 11.75, 17.75), Activity(ActivityTypes.Rest, 17.75, 30), Activity(ActivityTypes.Driving, 30, 39), Activity(ActivityTypes.Rest, 39, 100)
            };
            var algo = new DailyDrivingTimeViolationAlgo(new NoCovidExtension());
            // The events come from the algorithm's own conditions. The same list is set as
            // PostAlgorithmEventsOrdered first and is then passed to Processs.
            var events = new DivingEventsFinder(algo.AlgorithmConditions.ToList()).GetEvents(activities);
            algo.PostAlgorithmEventsOrdered = events.ToList();

            algo.Processs(activities, events);

            var violation = Assert.IsType<DailyDrivingTimeViolation>(Assert.Single(algo.Violations));
            // 11 hours driven against the 10-hour extended limit leaves a 1-hour excess.
            Assert.Equal(TimeSpan.FromHours(1), violation.ViolationSize);
            Assert.Equal(TimeSpan.FromHours(10), violation.PermissibleDailyDrivingTime);
            // The violation spans the whole driving day, from the first drive at hour 6 to the end
            // of the last drive at 17.75.
            Assert.Equal(Day.AddHours(6), violation.ViolationStartTime);
            Assert.Equal(Day.AddHours(17.75), violation.ViolationEndTime);
            // Days without driving are filtered out, which leaves the 11-hour day and the 9-hour
            // day in order.
            var days = algo.AlgorithmEvents.Cast<DayActivity>().Where(x => x.DrivingTime > TimeSpan.Zero).ToList();
            Assert.Equal(new[] { 11.0, 9.0 }, days.Select(x => x.DrivingTime.TotalHours));
            // The 11-hour day is counted as the first daily driving extension.
            Assert.Equal(1, days[0].DailyDrivingTimeExtensionNo);
        }

        [Fact]
        public void StoredViolationEqualityIgnoresIdAndIgnoreFlag()
        {
            // The two violations differ only in the stored copy's Id and IgnoreViolationCharge.
            var computed = new DriverViolation { Type = ViolationTypes.DailyDrivingTime, StartTime = Day, EndTime = Day.AddHours(10), DriverCharge = 100, CompanyCharge = 200, ChargeSymbol = "a\\b", Weight = "-\\-" };
            var stored = new DriverViolation { Id = 7, Type = ViolationTypes.DailyDrivingTime, StartTime = Day, EndTime = Day.AddHours(10), DriverCharge = 100, CompanyCharge = 200, ChargeSymbol = "a\\b", Weight = "-\\-", IgnoreViolationCharge = true };

            // They are equal and share a hash despite Id 7 and the ignore flag, so equality and
            // hashing leave out those two members.
            Assert.Equal(computed, stored);
            Assert.Equal(computed.GetHashCode(), stored.GetHashCode());
            // With the flag set, DriverCharge reads 0, while the assigned 100 and 200 remain
            // readable through the Ignored properties.
            Assert.Equal(0m, stored.DriverCharge);
            Assert.Equal(100m, stored.IgnoredDriverCharge);
            Assert.Equal(200m, stored.IgnoredCompanyCharge);
            // Changing only the driver charge from 100 to 50 breaks equality, so the charges take
            // part in it.
            Assert.NotEqual(computed, new DriverViolation { Type = ViolationTypes.DailyDrivingTime, StartTime = Day, EndTime = Day.AddHours(10), DriverCharge = 50, CompanyCharge = 200, ChargeSymbol = "a\\b", Weight = "-\\-" });
        }

        [Fact]
        public void ViolationsAndEventsComeBackFromTheirStoredContent()
        {
            var violation = new DailyDrivingTimeViolation { ViolationStartTime = Day, ViolationEndTime = Day.AddHours(12), ViolationSize = TimeSpan.FromHours(1), PermissibleDailyDrivingTime = TimeSpan.FromHours(10) };
            // Content holds the typed JSON, and the model built from the entity is expected to
            // carry the rebuilt DailyDrivingTimeViolation with its sizes.
            var model = new ViolationEntity { Type = (int)ViolationTypes.DailyDrivingTime, StartTime = Day, EndTime = Day.AddHours(12), Content = JsonConvert.SerializeObject(violation, AllTypes) }.ConvertToModel();
            var read = Assert.IsType<DailyDrivingTimeViolation>(model.Violation);
            Assert.Equal(TimeSpan.FromHours(10), read.PermissibleDailyDrivingTime);
            Assert.Equal(TimeSpan.FromHours(1), read.ViolationSize);

            var rest = new WeeklyReducedRestActivity { StartTime = Day, EndTime = Day.AddHours(30), RestActivityEndTime = Day.AddHours(30), FirstDayOfWeekTheRestBelongsTo = Day, IsMobilityPackageRest = true };
            // EventType is taken from the rest itself, so the entity's type field agrees with its
            // content.
            var ev = new EventEntity { StartTime = rest.StartTime, EndTime = rest.EndTime, EventType = (int)rest.EventType, Content = JsonConvert.SerializeObject(rest, AllTypes) }.ConvertToModel();
            var readRest = Assert.IsType<WeeklyReducedRestActivity>(ev.Event);
            // The round trip keeps equality by kind and times, and the asserts below also check
            // the mobility-package flag and the week start, which equality alone does not cover.
            Assert.Equal(rest, readRest);
            Assert.True(readRest.IsMobilityPackageRest);
            Assert.Equal(Day, readRest.FirstDayOfWeekTheRestBelongsTo);
        }

        [Fact]
        public void VehicleLockMergeAddsNewLocksAndUpdatesChangedEnds()
        {
            // The stored lock has Id 5, while the read locks carry no Id. The first read lock
            // shares the stored begin time but ends at hour 3 instead of 1.
            var stored = new List<VehicleLock> { new VehicleLock { Id = 5, LockBeginTime = Day, LockEndTime = Day.AddHours(1) } };
            var read = new List<VehicleLock>
            {
                new VehicleLock { LockBeginTime = Day, LockEndTime = Day.AddHours(3) },
                new VehicleLock { LockBeginTime = Day.AddDays(1), LockEndTime = Day.AddDays(2) }
            };

            // The read lock with the stored begin time is expected to come back as a change to Id
            // 5, and the other read lock as new.
            var result = VehicleLockMerge.Merge(stored, read);

            Assert.Single(result.NewAddElements);
            Assert.Equal(5, Assert.Single(result.ChangedElements).Id);
            // The merged list holds both locks: the updated one ending 3 hours after Day and the
            // new one ending two days after Day.
            Assert.Equal(new[] { Day.AddHours(3), Day.AddDays(2) }, result.MergedElements.Select(x => x.LockEndTime));
            Assert.True(result.IsObjectChangedAfterMerge);
        }
    }
}
