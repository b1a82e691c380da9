/*
 * Finds daily-rest violations in a driver's activities. GetViolations runs an event finder with
 * the three daily-rest conditions plus reduced and regular weekly-rest conditions. It stores every
 * found event in PostAlgorithmEventsOrdered and passes them to Processs. Processs splits the
 * timeline into periods bounded by the ends of consecutive weekly rests, with an open period
 * before the first and after the last. For each period it asks AlgorithmCore to evaluate the daily
 * rests that start inside it. Violations and algorithm events from all periods are collected into
 * lists that are rebuilt on every run.
 */
#region using

using Aladdin.HASP.Envelope;
using log4net;
using Newtonsoft.Json;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Containers;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class DailyRestViolationAlgo :
        IPostViolationProcessAlgo,
        IDriverViolationAlgo,
        IDrivingCalculationMethodSensitiveAlgo
    {
        /// <summary>
        /// Both regular-rest conditions receive the current ferry/train flag each time this
        /// sequence is enumerated, so a flag set after construction is used on the next run.
        /// </summary>
        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get
            {
                yield return new DailyReducedRest();
                yield return new DailyRegularRest { TreatAllFerryTrainRestAsRegularDailyRest = TreatAllFerryTrainRestAsRegularDailyRest };
                yield return new DailyPartialRegularRest { TreatAllFerryTrainRestAsRegularDailyRest = TreatAllFerryTrainRestAsRegularDailyRest };
            }
        }

        /// <summary>
        /// Read by the conditions built in AlgorithmConditions and copied to AlgorithmCore in
        /// Processs.
        /// </summary>
        public bool TreatAllFerryTrainRestAsRegularDailyRest { get; set; }
        public bool ForceRegularRestForDaysWithNoDriving { get; set; }

        private bool _requierDrivingBeforeCrewWork;
        public bool RequierDrivingBeforeCrewWork
        {
            get { return _requierDrivingBeforeCrewWork; }
            set { _requierDrivingBeforeCrewWork = value; }
        }

        private bool _ignoreOneMinuteDriving;
        public bool IgnoreOneMinuteDriving
        {
            get { return _ignoreOneMinuteDriving; }
            set { _ignoreOneMinuteDriving = value; }
        }

        /// <summary>
        /// Defaults to the configured Duration7Godz value and is copied to AlgorithmCore on every
        /// Processs call.
        /// </summary>
        private TimeSpan _minimalValidDailyRestDuration = MinimalDailyRestDurationConfiguration.Duration7Godz;
        public TimeSpan MinimalValidDailyRestDuration
        {
            get { return _minimalValidDailyRestDuration; }
            set { _minimalValidDailyRestDuration = value; }
        }

        /// <summary>
        /// Defaults to the standard method, so AlgorithmCore receives a non-null method unless a
        /// caller assigns null.
        /// </summary>
        private IDrivingCalculationMethod _drivingCalculationMethod = new StandardDrivingCalculationMethod();

        public IDrivingCalculationMethod DrivingCalculationMethod
        {
            get { return _drivingCalculationMethod; }
            set { _drivingCalculationMethod = value; }
        }

        /// <summary>
        /// Must be assigned before GetViolations or Processs runs, because Processs writes every
        /// option into it and calls it without a null check.
        /// </summary>
        public IDailyRestViolationCompute AlgorithmCore { get; set; }

        /// <summary>
        /// Null until Processs first runs. It is then replaced by a fresh list on each run, so
        /// Violations reflects only the latest call.
        /// </summary>
        private List<IDriverViolation> _violation;
        public IEnumerable<IDriverViolation> Violations
        {
            get { return _violation; }
        }

        private List<BaseEvent> _algorithmEvents;
        public IEnumerable<BaseEvent> AlgorithmEvents { get { return _algorithmEvents; } }

        public IEnumerable<IDriverViolation> GetViolations(IEnumerable<DriverActivity> driverActivities)
        {
            var conditions = AlgorithmConditions.ToList();

            // The weekly-rest conditions are not part of AlgorithmConditions. In Processs their
            // events serve only to bound the analysed periods.
            conditions.AddRange(new List<EventCondition>
            {
                new WeeklyReducedRest(WeeklyRegularRest.MinimalFerryTrainActivityDuration),
                new WeeklyRegularRest(WeeklyRegularRest.MinimalFerryTrainActivityDuration),
            });

            var eventsFinder = new DivingEventsFinder(conditions);
            var events = eventsFinder.GetEvents(driverActivities);
            // Must be set before Processs runs, because Processs reads the weekly rests from this
            // property rather than from its events parameter.
            PostAlgorithmEventsOrdered = events;
            Processs(driverActivities.ToList(), events);

            return Violations;
        }

        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0, Frequency = EnvelopeMethodProtectionFrequency.High)]
        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();
            _algorithmEvents = new List<BaseEvent>();

            // The BaseType comparison keeps only events whose direct base class is
            // DailyRestActivity, so a type deriving from it through another class is left out. The
            // list is ordered by start time before the sorted-list range search below.
            var dailyRestEventsOrdered = algorithmEventsOrdered.FindAll(i => i.GetType().BaseType == typeof(DailyRestActivity))
                .OrderBy(i => i.StartTime)
                .Cast<RestEvent>().ToList();

            // IsSubclassOf matches derived types at any depth, but not WeeklyRestActivity itself.
            var weeklyWeeklyRestEventsOrdered = PostAlgorithmEventsOrdered.FindAll(i => i.GetType().IsSubclassOf(typeof(WeeklyRestActivity)))
                .OrderBy(i => i.StartTime)
                .Cast<WeeklyRestActivity>().ToList();

            // Options are pushed into the core on every call, before Initialize, so changes made
            // between runs take effect.
            AlgorithmCore.RequierDrivingBeforeCrewWork = RequierDrivingBeforeCrewWork;
            AlgorithmCore.IgnoreOneMinuteDriving = IgnoreOneMinuteDriving;
            AlgorithmCore.MinimalValidDailyRestDuration = MinimalValidDailyRestDuration;
            AlgorithmCore.TreatAllFerryTrainRestAsRegularDailyRest = TreatAllFerryTrainRestAsRegularDailyRest;
            AlgorithmCore.ForceRegularRestForDaysWithNoDriving = ForceRegularRestForDaysWithNoDriving;

            AlgorithmCore.DrivingCalculationMethod = DrivingCalculationMethod;
            AlgorithmCore.Initialize(driverActivities);
            // Runs before the null sentinel is inserted, because it inspects and removes the first
            // real weekly rest.
            RemoveWeekRestFromFirstNoDataActivity(driverActivities, weeklyWeeklyRestEventsOrdered);

            // The leading null makes the first pair (null, first rest) cover everything up to the
            // first weekly rest's end, and the last pair (last rest, null) is open-ended. With no
            // weekly rests, the single pair (null, null) spans all the data.
            weeklyWeeklyRestEventsOrdered.Insert(0, null);
            DateTime? startOfAnalyzedPeriod = null;

            for (int i = 0; i < weeklyWeeklyRestEventsOrdered.Count; i++)
            {
                WeeklyRestActivity weeklyRest11 = weeklyWeeklyRestEventsOrdered[i];
                WeeklyRestActivity weeklyRestNext =
                    i + 1 < weeklyWeeklyRestEventsOrdered.Count ? weeklyWeeklyRestEventsOrdered[i + 1] : null;

                // When a weekly rest equals the next one, the earlier copy is skipped, so the
                // period starting there is analysed once, from the later copy.
                if (weeklyRest11 != null && BaseEvent.AreEqual(weeklyRest11, weeklyRestNext))
                {
                    continue;
                }

                // Two weekly rests ending at the same moment would also give an empty period; the
                // sentinel paired with null spans all the data, so it is always analysed.
                if (weeklyRest11 != null && weeklyRest11.RestActivityEndTime == weeklyRestNext?.RestActivityEndTime)
                {
                    continue;
                }

                // A period runs from one weekly rest's end to the next one's end, and null leaves
                // that side unbounded.
                DateTime? analyzedPeriodStartDate = weeklyRest11?.EndTime;
                DateTime? analyzedPeriodEndDate = weeklyRestNext?.EndTime;

                // A carried-over start replaces the period start only when it lies strictly inside
                // a period bounded on both sides. Example: for a period from Mon 10:00 to the next
                // Mon 10:00, a NextStartDate of Tue 06:00 moves the start to Tue 06:00, while a
                // value at or before Mon 10:00 is ignored.
                if (startOfAnalyzedPeriod.HasValue &&
                    analyzedPeriodStartDate.HasValue &&
                    startOfAnalyzedPeriod.Value > analyzedPeriodStartDate.Value &&
                    analyzedPeriodEndDate.HasValue &&
                    startOfAnalyzedPeriod.Value < analyzedPeriodEndDate.Value)
                {
                    analyzedPeriodStartDate = startOfAnalyzedPeriod.Value;
                }

                var dailyRestsInWeekOrdered =
                    dailyRestEventsOrdered.SortedListGetEventsBetween(
                        analyzedPeriodStartDate,
                        analyzedPeriodEndDate,
                        SearchMode.StartTimeBased);
                var result = AlgorithmCore.TryViolations(
                    dailyRestsInWeekOrdered,
                    analyzedPeriodStartDate,
                    analyzedPeriodEndDate);

                // A null result leaves the carried-over start unchanged for the next period.
                if (result == null)
                {
                    continue;
                }

                startOfAnalyzedPeriod = result.NextStartDate;
                if (result.Violations.Any())
                {
                    _violation.AddRange(result.Violations);
                }

                if (result.AlgorithmEvents.Any())
                {
                    _algorithmEvents.AddRange(result.AlgorithmEvents);
                }
            }
        }

        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }
        public List<IDriverViolation> PostAlgorithmViolations { get; set; }

        private void RemoveWeekRestFromFirstNoDataActivity(
            List<DriverActivity> activities,
            List<WeeklyRestActivity> weeklyRests)
        {
            // With no activities or no weekly rests, there is nothing to drop.
            if (activities.Count == 0 || weeklyRests.Count == 0)
                return;

            // NoData and Other activities do not count as real activity.
            DriverActivity firstRealActivity = activities
                .FirstOrDefault(i => i.Type != DriverActivity.ActivityTypes.NoData && i.Type != DriverActivity.ActivityTypes.Other);

            if (firstRealActivity == null)
                return;

            WeeklyRestActivity firstWeekRest = weeklyRests.First();

            // The first weekly rest is dropped only when it ends at or before the first real
            // activity starts. Example: with first real activity at 08:00, a weekly rest ending at
            // 08:00 is removed, but one ending at 08:01 is kept.
            if (firstWeekRest.EndTime > firstRealActivity.StartTime)
                return;

            weeklyRests.RemoveAt(0);
        }
    }
}
