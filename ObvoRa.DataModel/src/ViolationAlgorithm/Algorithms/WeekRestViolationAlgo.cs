/*
 * Finds weekly rest violations in a driver's activity list. GetViolations detects events with the
 * four conditions from AlgorithmConditions and passes them to the public Processs. That method
 * sorts out start-of-week markers, weekly rests and reduced daily rests, takes daily rests from
 * PostAlgorithmEventsOrdered, and adds a synthetic regular weekly rest before the first working
 * activity. The private Processs then removes duplicate rests, splits long ones and drops ignored
 * rests before running WeekRestViolationAlgoCore. Afterwards WeekRestViolationPostProces tries
 * alternative rest layouts, and one is kept only if it yields fewer violations or, when enabled, a
 * lower penalty. PostAlgorithmEventsOrdered must be set before either entry point runs, and each
 * run replaces the previous results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.ViolationsCharges;
using ObvoRa.DataModel.ViolationsCharges.Factories;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    /// <summary>
    /// Used in two ways: GetViolations detects events itself, while the public Processs accepts
    /// events already detected by a caller.
    /// </summary>
    public class WeekRestViolationAlgo : IPostViolationProcessAlgo, IDriverViolationAlgo
    {
        private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
        private readonly TimeSpan _weeklyRestFerryTrainTolerance;
        private readonly bool _forceRegularRestInMobilityPackage;
        private readonly bool _checkCountryOnMobilityPackageViolation;
        private readonly bool _mobilityPackageWeeklyRestsAllowActivityStartTime;
        private readonly bool _recompenseWeekRestInFirstFreeSpace;
        private readonly bool _violationsCostOptimalization;
        private readonly bool _combinePenalties;
        private readonly DailyRestViolationAlgo _dailyRestViolationAlgo;
        private readonly Driver _driver;

        /// <summary>
        /// Replaced on every run of the public Processs and null before the first run, so
        /// Violations returns null until then.
        /// </summary>
        private List<IDriverViolation> _violation;
        private List<BaseEvent> _algorithmEvents;

        private readonly IWeekRestViolationChecker _weekRestViolationChecker;

        public WeekRestViolationAlgo(IWeekRestViolationChecker weekRestViolationChecker,

                                     WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo,
                                     DailyRestViolationAlgo dailyRestViolationAlgo,

                                     TimeSpan weeklyRestFerryTrainTolerance,

                                     bool forceRegularRestInMobilityPackage,
                                     bool checkCountryOnMobilityPackageViolation,
                                     bool mobilityPackageWeeklyRestsAllowActivityStartTime,
                                     bool recompenseWeekRestInFirstFreeSpace,
                                     bool violationsCostOptimalization,
                                     bool combinePenalties,
                                     Driver driver)
        {
            _weekRestViolationChecker = weekRestViolationChecker;
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
            _dailyRestViolationAlgo = dailyRestViolationAlgo;
            _weeklyRestFerryTrainTolerance = weeklyRestFerryTrainTolerance;

            _forceRegularRestInMobilityPackage = forceRegularRestInMobilityPackage;
            _checkCountryOnMobilityPackageViolation = checkCountryOnMobilityPackageViolation;
            _mobilityPackageWeeklyRestsAllowActivityStartTime = mobilityPackageWeeklyRestsAllowActivityStartTime;
            _recompenseWeekRestInFirstFreeSpace = recompenseWeekRestInFirstFreeSpace;
            _violationsCostOptimalization = violationsCostOptimalization;
            _combinePenalties = combinePenalties;
            _driver = driver;
        }

        /// <summary>
        /// Yields new condition instances on each enumeration. The ferry/train tolerance is passed
        /// only to the two weekly rest conditions.
        /// </summary>
        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get
            {
                yield return new StartOfWeek();
                yield return new WeeklyReducedRest(_weeklyRestFerryTrainTolerance);
                yield return new WeeklyRegularRest(_weeklyRestFerryTrainTolerance);
                yield return new DailyReducedRest();
            }
        }

        /// <summary>
        /// Passed unchanged to the core algorithm, so it may be left null if the core allows that.
        /// </summary>
        public List<DriverPlace> DriverWorkPlacesOrdered { get; set; }

        // nesmi se brat v uvahu pro kompenzaci, ani pro porovnani kazne
        public List<WeeklyRestActivity> RestsToIgnore { get; set; }

        public IEnumerable<IDriverViolation> Violations => _violation;

        public IEnumerable<BaseEvent> AlgorithmEvents => _algorithmEvents;

        /// <summary>
        /// Handed to the core through its object initializer on every run.
        /// </summary>
        public List<IDriverViolation> NoWeekRestRecompenseViolations { get; set; }

        public IEnumerable<IDriverViolation> GetViolations(IEnumerable<DriverActivity> driverActivities)
        {
            var divingEventsFinder = new DivingEventsFinder(AlgorithmConditions.ToList());

            // Materialised once so that event detection and processing both work on the same list.
            var driverActivitiesToAlgorithm = driverActivities.ToList();
            
            var algorithmEventsOrdered = divingEventsFinder.GetEvents(driverActivitiesToAlgorithm);
            
            Processs(driverActivitiesToAlgorithm, algorithmEventsOrdered);
            
            return Violations;
        }

        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();
            _algorithmEvents = new List<BaseEvent>();

            // Uses an exact type match, so subclasses of StartOfWeekActivity are not picked up.
            var startOfWeeksOrdered =
                algorithmEventsOrdered.FindAll(i => i.GetType() == typeof(StartOfWeekActivity))
                                      .Cast<StartOfWeekActivity>().OrderBy(i => i.StartTime).ToList();

            // Picks only direct subclasses of WeeklyRestActivity. RestTypeOrderIndex orders rests
            // that start at the same time.
            var weeklyRestsOrdered =
                algorithmEventsOrdered.FindAll(i => i.GetType().BaseType == typeof(WeeklyRestActivity))
                                      .Cast<WeeklyRestActivity>().OrderBy(i => i.StartTime)
                                      .ThenBy(i => i.RestTypeOrderIndex).ToList();

            // Only exact DailyReducedRestActivity events are offered to the core as places where a
            // reduced weekly rest can be compensated.
            var goodCandidatesForRecompense = algorithmEventsOrdered.Where(
                                      i => i.GetType() == typeof(DailyReducedRestActivity)).ToList();

            // Read from PostAlgorithmEventsOrdered rather than from the detected events, so that
            // property must be non-null here or FindAll throws.
            var dailyRestsOrdered = PostAlgorithmEventsOrdered.FindAll(
                                      i => i.GetType().BaseType == typeof(DailyRestActivity))
                                      .OrderBy(i => i.StartTime).Cast<DailyRestActivity>().ToList();

            // Without a start-of-week marker, the run ends with empty violation and event lists.
            if (startOfWeeksOrdered.FirstOrDefault() == null) return;

            // The first activity that is not a rest defines where the synthetic starting weekly
            // rest ends.
            var firstActivity =
                driverActivities.FirstOrDefault(activity => !RestCondition.IsRest(activity));

            if (firstActivity == null) return;

            // Requires at least one activity whose end time is a real value rather than
            // DateTime.MinValue or MaxValue.
            if (driverActivities.LastOrDefault(i => i.EndTime != DateTime.MinValue && i.EndTime != DateTime.MaxValue) == null)
            {
                return;
            }

            var startWeeklyRest = GetRestBeforeFirstActivity(firstActivity);
            // Any detected weekly rest ending exactly at the first activity's start counts as the
            // same rest, so no synthetic one is added.
            if (!IsThereRestInTheSamePeriod(weeklyRestsOrdered, startWeeklyRest))
                weeklyRestsOrdered.Insert(0, startWeeklyRest);

            Processs(driverActivities, weeklyRestsOrdered, startOfWeeksOrdered, goodCandidatesForRecompense, dailyRestsOrdered, DriverWorkPlacesOrdered);
        }

        private void Processs(List<DriverActivity> driverActivities,
                              List<WeeklyRestActivity> weeklyRestsOrdered,
                              List<StartOfWeekActivity> startOfWeeksOrdered,
                              List<BaseEvent> goodCandidatesForRecompensate,
                              List<DailyRestActivity> dailyRests,
                              List<DriverPlace> driverPlaces)
        {
            // Duplicates are removed first, and this unsplit list is what the first
            // post-processing attempt receives.
            var weeklyRestsOrderedUnique = weeklyRestsOrdered.RemoveSameEvents();

            // Rests long enough to cover more than one weekly rest are divided using the checker's
            // determinants before the core runs.
            var weeklyRestsAfterDivision =
                weeklyRestsOrderedUnique.SplitLargeRests(_weekRestViolationChecker.WeekRestViolationDeterminants);
            
            RemoveIgnoredRests(weeklyRestsAfterDivision);

            // Filtering a copy leaves the caller's activity list untouched. Any activity lying
            // entirely inside an ignored rest is removed.
            var driverActivitiesWithoutRests = driverActivities.ToList();
            RemoveIgnoredRests(driverActivitiesWithoutRests);

            var algoCore = new WeekRestViolationAlgoCore(driverActivitiesWithoutRests, startOfWeeksOrdered, goodCandidatesForRecompensate,
                               _weekRestViolationChecker, _weekRestRecompenseFinderAlgo, _forceRegularRestInMobilityPackage, _checkCountryOnMobilityPackageViolation, _mobilityPackageWeeklyRestsAllowActivityStartTime, _recompenseWeekRestInFirstFreeSpace, _combinePenalties,
                               dailyRests, driverPlaces, PostAlgorithmEventsOrdered, _dailyRestViolationAlgo, _driver)
                                   {NoWeekRestRecompenseViolations = NoWeekRestRecompenseViolations};

            // The core computes all violations and events. The two fields below are then replaced
            // with its results.
            algoCore.Processs(weeklyRestsAfterDivision);

            _algorithmEvents = algoCore.AlgorithmEvents.Cast<BaseEvent>().ToList();
            _violation = algoCore.Violations.ToList();
            
            // Post-processing runs only when the core found at least one violation.
            if (_violation.Any())
            {
                var postProcessWeekRestTimeDistanceViolation = new WeekRestViolationPostProces(algoCore,
                                                                                               _weekRestViolationChecker);
                // The loop enumerates the list as it was on entry. Reassigning _violation inside
                // it swaps in a new list without disturbing the enumeration, so each original
                // violation gets one attempt.
                foreach (var violation in _violation)
                {
                    var weekRestsTemp =
                        postProcessWeekRestTimeDistanceViolation.TryToPreventViolationByAddingRedundandRegularRestBeforeViolation(
                            violation.ViolationStartTime, violation.ViolationEndTime, weeklyRestsOrderedUnique,
                            weeklyRestsAfterDivision, _algorithmEvents);

                    // A null result is never taken over from the post-processor, so
                    // weeklyRestsAfterDivision stays set for any later attempt.
                    if (weekRestsTemp != null && (postProcessWeekRestTimeDistanceViolation.Violations != null &&
                                                  postProcessWeekRestTimeDistanceViolation.Violations.Count() <
                                                  _violation.Count))
                    {
                        _algorithmEvents = postProcessWeekRestTimeDistanceViolation.AlgorithmEvents.ToList();
                        _violation = postProcessWeekRestTimeDistanceViolation.Violations.ToList();
                        weeklyRestsAfterDivision = weekRestsTemp;
                    }
                }

                if (_violationsCostOptimalization)
                {
                    // Where is evaluated on the list current at this point. Later reassignments of
                    // _violation inside the loop do not change what is enumerated.
                    foreach (var violation in _violation.Where(x => x is WeekRestTimeDistanceViolation))
                    {
                        // The baseline is the combined penalty of the weekly rest time and
                        // distance violations overlapping this violation's period.
                        var costBeforeOptimalization = CalculatePenaltyForPeriod(_violation,
                                                                                 violation.ViolationStartTime,
                                                                                 violation.ViolationEndTime);

                        var weekRestsTemp =
                            postProcessWeekRestTimeDistanceViolation.TryToPreventViolationByAddingRestBelowMinValueBeforeViolation(
                                violation.ViolationStartTime, violation.ViolationEndTime, driverActivitiesWithoutRests,
                                weeklyRestsAfterDivision, _algorithmEvents);

                        // An attempt is considered only if it produced a violation list and the
                        // same distance violation (same start and end) no longer appears in it.
                        if (weekRestsTemp != null && postProcessWeekRestTimeDistanceViolation.Violations != null &&
                            !postProcessWeekRestTimeDistanceViolation.Violations.Any(
                                x =>
                                (x is WeekRestTimeDistanceViolation) &&
                                x.ViolationStartTime == violation.ViolationStartTime &&
                                x.ViolationEndTime == violation.ViolationEndTime))//pokud nevznikly jine porusky
                        {
                            var costAfterOptimalization = CalculatePenaltyForPeriod(
                                postProcessWeekRestTimeDistanceViolation.Violations.ToList(),
                                violation.ViolationStartTime, violation.ViolationEndTime);

                            // Only a strictly lower penalty is taken. For example, 500 before and
                            // 500 after keeps the current result.
                            if (costBeforeOptimalization > costAfterOptimalization)
                            {
                                _algorithmEvents = postProcessWeekRestTimeDistanceViolation.AlgorithmEvents.ToList();
                                _violation = postProcessWeekRestTimeDistanceViolation.Violations.ToList();
                                weeklyRestsAfterDivision = weekRestsTemp;
                            }
                        }
                    }
                }

                // Applied last, so optimisation also sees distance violations that are dropped
                // from the report here.
                _violation = DoNotReportWeekRestTimeDistanceViolationBeforeItsValid(_violation);
            }
        }

        /// <summary>
        /// Removes every event that lies fully inside some ignored rest, bounds included. With an
        /// ignored rest from 10:00 to 20:00, an event from 12:00 to 15:00 is removed, while one
        /// from 09:00 to 15:00 stays.
        /// </summary>
        private void RemoveIgnoredRests<T>(List<T> weeklyRests) where T : BaseEvent
        {
            if (RestsToIgnore == null || !RestsToIgnore.Any())
                return;

            weeklyRests.RemoveAll(x => RestsToIgnore.Any(y => y.StartTime <= x.StartTime && y.EndTime >= x.EndTime));
        }

        /// <summary>
        /// Sums penalties only for violations of exactly WeekRestTimeViolation or
        /// WeekRestTimeDistanceViolation type. Violations of any other type add nothing.
        /// </summary>
        private decimal CalculatePenaltyForPeriod(List<IDriverViolation> violations, DateTime periodStartTime, DateTime periodEndTime)
        {
            var companyChargeFactory = new ViolationCompanyChargeFactory(_combinePenalties);

            // The overlap test is inclusive, so a violation ending exactly at periodStartTime is
            // counted.
            var relevantViolations = violations.Where(x => x.ViolationStartTime <= periodEndTime && x.ViolationEndTime >= periodStartTime).ToList();

            var weekRestTimeDistanceViolations =
                relevantViolations.Where(x => x.GetType() == typeof(WeekRestTimeDistanceViolation)).ToList();

            var weekRestTimeViolations =
                relevantViolations.Where(x => x.GetType() == typeof(WeekRestTimeViolation)).ToList();

            var timeViolationCost =
                weekRestTimeViolations.Sum(x => companyChargeFactory.CreateCharge(x).CalculatePenalty());

            var weekRestTimeDistanceViolationCost =
                weekRestTimeDistanceViolations.Sum(x => companyChargeFactory.CreateCharge(x).CalculatePenalty());

            return timeViolationCost + weekRestTimeDistanceViolationCost;
        }

        /// <summary>
        /// Builds a regular weekly rest ending at the first activity's start and lasting the
        /// minimal split duration. A MinValue start stays MinValue instead of being reduced below
        /// the DateTime range.
        /// </summary>
        private WeeklyRestActivity GetRestBeforeFirstActivity(DriverActivity firstActivity)
        {
            var firstActivityStartTime = firstActivity.StartTime;
            var startTime = firstActivityStartTime > DateTime.MinValue
                                ? (firstActivityStartTime - WeekRestSplitterExtension.MinimalRestDurationToSplit)
                                : DateTime.MinValue;
            var startWeeklyRest = new WeeklyRegularRestActivity
                                    {
                                        StartTime = startTime,
                                        EndTime = firstActivityStartTime,
                                        RestActivityEndTime = firstActivityStartTime,
                                    };
            return startWeeklyRest;
        }

        /// <summary>
        /// Only end times are compared, so a detected rest with a different start but the same end
        /// still counts as the same period.
        /// </summary>
        private bool IsThereRestInTheSamePeriod(List<WeeklyRestActivity> weeklyRestsOrdered,
                                                WeeklyRestActivity starterWeeklyRest)
        {
            return weeklyRestsOrdered.Any(i => i.EndTime == starterWeeklyRest.EndTime);
        }

        /// <summary>
        /// Keeps every violation except distance violations that start before
        /// FirstAmountsChangeDate. One starting exactly on that date is kept.
        /// </summary>
        private List<IDriverViolation> DoNotReportWeekRestTimeDistanceViolationBeforeItsValid(List<IDriverViolation> violation)
        {
            return violation.Where(i => i.GetType() != typeof(WeekRestTimeDistanceViolation) || i.ViolationStartTime >= 
                ViolationAmountsChangesHistory.FirstAmountsChangeDate).ToList();
        }

        /// <summary>
        /// Must be assigned before processing. Daily rests are taken from here, and the list is
        /// also passed to the core.
        /// </summary>
        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }

        public List<IDriverViolation> PostAlgorithmViolations { get; set; }
    }
}
