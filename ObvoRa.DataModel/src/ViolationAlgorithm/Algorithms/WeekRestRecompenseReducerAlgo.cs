/*
 * Tries to lower the penalty for missing weekly-rest recompense by treating chosen reduced weekly
 * rests as removed, then rerunning the weekly-rest, daily-rest and recompense algorithms on
 * copies. A change is kept only when the combined penalty goes down.
 * GetEventToChangeToClearViolation loops over recompense violations and uses GetRestForViolation
 * to pick a rest. TryPreventRecompenseByChoosingAnotherReducedRest removes that rest plus every
 * earlier accepted one, reruns the three stages in order (each stage fed the previous stages'
 * events) and compares penalties. _previousViolations is the baseline and is replaced after each
 * accepted change, so later attempts must beat the improved result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationsCharges;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRecompenseReducerAlgo
    {
        private readonly IWeekRestViolationChecker _weekRestViolationChecker;
        private readonly DailyRestViolationAlgo _dailyRestViolationAlgo;
        private readonly WeekRestViolationAlgo _weekRestViolationAlgo;

        private readonly WeekRestRecompenseAlgo _weekRestRecompenseAlgo;
        private WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
        /// <summary>
        /// Base event list put in front of the algorithm events at every rerun; it is copied into
        /// new lists and never changed here.
        /// </summary>
        private readonly List<BaseEvent> _postAlgorithmEventsOrdered;
        /// <summary>
        /// The weekly, recompense and daily queues are cloned before each rerun so that processing
        /// never touches these originals.
        /// </summary>
        private readonly List<BaseEvent> _weekRestEvents;
        private readonly List<BaseEvent> _recompenseEvents;
        private readonly List<BaseEvent> _dailyRestEvents;
        private readonly List<DriverPlace> _driverPlaces;
        private readonly TimeSpan _weeklyRestFerryTrainTolerance;
        private readonly bool _forceRegularRestInMobilityPackage;
        private readonly bool _checkCountryOnMobilityPackageViolation;
        private readonly bool _mobilityPackageWeeklyRestsAllowActivityStartTime;
        private readonly bool _recompenseWeekRestInFirstFreeSpace;
        private readonly bool _violationsCostOptimalization;
        private readonly bool _combinePenalties;
        private readonly ObvoRa.DataModel.Containers.Driver.Driver _driver;

        /// <summary>
        /// Violations that define the current penalty to beat: first the combined output of the two
        /// injected algorithms, then the output of the last accepted attempt.
        /// </summary>
        private List<IDriverViolation> _previousViolations;

        public WeekRestRecompenseReducerAlgo(DailyRestViolationAlgo dailyRestViolationAlgo,
            WeekRestViolationAlgo weekRestViolationAlgo,
            WeekRestRecompenseAlgo weekRestRecompenseAlgo,
            IWeekRestViolationChecker weekRestViolationChecker,
            WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo,
            List<BaseEvent> postAlgorithmEventsOrdered,
            List<BaseEvent> weekRestEvents,
            List<BaseEvent> recompenseEvents, List<BaseEvent> dailyRestEvents, List<DriverPlace> driverPlaces,
            TimeSpan weeklyRestFerryTrainTolerance,
            bool forceRegularRestInMobilityPackage,
            bool checkCountryOnMobilityPackageViolation,
            bool mobilityPackageWeeklyRestsAllowActivityStartTime,
            bool recompenseWeekRestInFirstFreeSpace,
            bool violationsCostOptimalization, bool combinePenalties,
            ObvoRa.DataModel.Containers.Driver.Driver driver)
        {
            _weekRestViolationAlgo = weekRestViolationAlgo;
            _weekRestRecompenseAlgo = weekRestRecompenseAlgo;
            _weekRestViolationChecker = weekRestViolationChecker;
            _dailyRestViolationAlgo = dailyRestViolationAlgo;
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
            _recompenseWeekRestInFirstFreeSpace = recompenseWeekRestInFirstFreeSpace;
            _violationsCostOptimalization = violationsCostOptimalization;
            _combinePenalties = combinePenalties;
            _postAlgorithmEventsOrdered = postAlgorithmEventsOrdered;
            _weekRestEvents = weekRestEvents;
            _recompenseEvents = recompenseEvents;
            _dailyRestEvents = dailyRestEvents;
            _driverPlaces = driverPlaces;
            _weeklyRestFerryTrainTolerance = weeklyRestFerryTrainTolerance;
            _forceRegularRestInMobilityPackage = forceRegularRestInMobilityPackage;
            _checkCountryOnMobilityPackageViolation = checkCountryOnMobilityPackageViolation;
            _mobilityPackageWeeklyRestsAllowActivityStartTime = mobilityPackageWeeklyRestsAllowActivityStartTime;

            _driver = driver;
            _previousViolations = _weekRestViolationAlgo.Violations.ToList();
            _previousViolations.AddRange(_weekRestRecompenseAlgo.Violations.ToList());
        }

        public List<WeeklyRestActivity> GetEventToChangeToClearViolation(List<ObvoRa.DataModel.Containers.DriverActivity.DriverActivity> driverActivities)
        {

            var eventsToAdd = new List<WeeklyRestActivity>();
            // Only violations starting after FirstAmountsChangeDate are considered, largest first,
            // so the biggest violation gets the first chance to be cleared while no other rest has
            // been removed yet.
            var violationsToFix = _weekRestRecompenseAlgo
                .Violations
                .Where(x => x.ViolationStartTime > ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                .OrderByDescending(x => x.ViolationSize)
                .ToList();
            // With more than ten candidates no attempt is made and an empty list is returned; each
            // candidate can otherwise cost two full reruns of three algorithms.
            if (violationsToFix.Count > 10)
            {
                return eventsToAdd;
            }

            foreach (var violation in violationsToFix)
            {
                // A fresh weekly-rest algorithm is built for each violation; its input events come
                // from the recompense algorithm's latest ordered events, not from any earlier
                // temporary run.
                var weekRestViolationAlgoTemp = new WeekRestViolationAlgo(_weekRestViolationChecker, _weekRestRecompenseFinderAlgo,
                _dailyRestViolationAlgo,
                _weeklyRestFerryTrainTolerance,
                _forceRegularRestInMobilityPackage,
                _checkCountryOnMobilityPackageViolation,
                _mobilityPackageWeeklyRestsAllowActivityStartTime,
                _recompenseWeekRestInFirstFreeSpace,
                _violationsCostOptimalization, _combinePenalties,
                _driver)
                {
                    PostAlgorithmEventsOrdered = _weekRestRecompenseAlgo.PostAlgorithmEventsOrdered,
                    DriverWorkPlacesOrdered = _driverPlaces
                };

                // Cloned weekly-rest events serve both as the search space for the rest to shorten
                // and as input to the reruns.
                var algorithmActivities = _weekRestEvents.Select(x => x.Clone()).Cast<BaseEvent>().ToList();
                WeeklyReducedRestActivity restToShorten = GetRestForViolation(violation, algorithmActivities, _weekRestRecompenseAlgo);
                if (restToShorten != null)
                {
                    var weekRestRecompenseAlgoTemp = new WeekRestRecompenseAlgo(_weekRestViolationChecker, _weekRestRecompenseFinderAlgo,
                    _dailyRestViolationAlgo,
                    _recompenseWeekRestInFirstFreeSpace, _combinePenalties);
                    // Copies of the activity list and of eventsToAdd are passed because the callee
                    // adds restToShorten to the list it receives; eventsToAdd must grow only when
                    // a change is accepted.
                    var reductionResult = TryPreventRecompenseByChoosingAnotherReducedRest(restToShorten,
                        weekRestViolationAlgoTemp,
                        weekRestRecompenseAlgoTemp,
                        algorithmActivities.ToList(), driverActivities, eventsToAdd.ToList());

                    if (reductionResult.Result)
                    {
                        // Accepted: the baseline becomes this attempt's violations, so the next
                        // violation is compared against the improved penalty.
                        _previousViolations = weekRestViolationAlgoTemp.Violations.ToList();
                        _previousViolations.AddRange(weekRestRecompenseAlgoTemp.Violations.ToList());

                        eventsToAdd.Add(restToShorten);
                    }
                    else
                    {
                        // On failure, a recompense violation that appeared only after the removal
                        // gets one follow-up try, with both rests removed together.
                        if (reductionResult.NewRecompenseViolation != null)
                        {
                            // The search uses the temporary recompense algorithm, whose events
                            // reflect the failed attempt, so the new violation can be matched to a
                            // rest.
                            WeeklyReducedRestActivity restToShorten2 = GetRestForViolation(reductionResult.NewRecompenseViolation, algorithmActivities, weekRestRecompenseAlgoTemp);
                            if (restToShorten2 != null)
                            {
                                // The first rest is added only to this temporary list; it is kept
                                // in eventsToAdd only if the pair together lowers the penalty.
                                var eventsToAddTemp = eventsToAdd.ToList();
                                eventsToAddTemp.Add(restToShorten);
                                var reductionResult2 = TryPreventRecompenseByChoosingAnotherReducedRest(restToShorten2,
                                weekRestViolationAlgoTemp,
                                weekRestRecompenseAlgoTemp,
                                algorithmActivities.ToList(), driverActivities, eventsToAddTemp);


                                if (reductionResult2.Result)
                                {
                                    _previousViolations = weekRestViolationAlgoTemp.Violations.ToList();
                                    _previousViolations.AddRange(weekRestRecompenseAlgoTemp.Violations.ToList());

                                    // Both rests are recorded together, in the order they were
                                    // tried.
                                    eventsToAdd.Add(restToShorten);
                                    eventsToAdd.Add(restToShorten2);
                                }
                            }
                        }
                    }
                }
            }

            // Holds the rests whose removal lowered the penalty, in the order they were accepted;
            // it is empty when nothing helped or there were too many violations.
            return eventsToAdd;
        }

        /// <summary>
        /// Finds a reduced weekly rest that starts exactly at the violation's start and ends at or
        /// after its end. It looks first in the algorithm's post events, then in the cloned list.
        /// It then prefers the shortest shorter non-mobility reduced rest of the same week.
        /// Example: the match lasts 30h and the week also has a 26h reduced rest, so the 26h rest
        /// is returned.
        /// </summary>
        private WeeklyReducedRestActivity GetRestForViolation(IDriverViolation violation,
            List<BaseEvent> algorithmActivities,
            WeekRestRecompenseAlgo weekRestRecompenseAlgo)
        {
            var restToRemove =
                        weekRestRecompenseAlgo.PostAlgorithmEventsOrdered.FirstOrDefault(
                            x => x is WeeklyReducedRestActivity
                                && x.StartTime == violation.ViolationStartTime
                                && x.EndTime >= violation.ViolationEndTime) as WeeklyReducedRestActivity;

            if (restToRemove == null)
            {
                restToRemove = algorithmActivities.FirstOrDefault(x => x is WeeklyReducedRestActivity
                                                && x.StartTime == violation.ViolationStartTime
                                                && x.EndTime >= violation.ViolationEndTime) as WeeklyReducedRestActivity;

            }
            // A missing match or a mobility-package rest yields null, and the caller skips that
            // violation.
            if (restToRemove == null || restToRemove.IsMobilityPackageRest)
            {
                return null;
            }

            // Only strictly shorter rests qualify, so the matched rest stays chosen when it is
            // already the shortest in its week.
            var oneDayMoreReducedRest = weekRestRecompenseAlgo.PostAlgorithmEventsOrdered
              .Where(x => x is WeeklyReducedRestActivity)
              .Cast<WeeklyReducedRestActivity>()
              .Where(x => x.FirstDayOfWeekTheRestBelongsTo == restToRemove.FirstDayOfWeekTheRestBelongsTo && x.Duration < restToRemove.Duration && !x.IsMobilityPackageRest)
              .OrderBy(x => x.Duration)
              .FirstOrDefault();

            if (oneDayMoreReducedRest != null)
            {
                restToRemove = oneDayMoreReducedRest;
            }

            return restToRemove;
        }

        /// <summary>
        /// Reruns weekly rest, daily rest and recompense without the given rest and the previously
        /// removed rests. It reports success only if the combined penalty is strictly lower than
        /// _previousViolations' penalty.
        /// </summary>
        private ReductionResult TryPreventRecompenseByChoosingAnotherReducedRest(WeeklyRestActivity restToRemove,
            WeekRestViolationAlgo weekRestViolationAlgo,
            WeekRestRecompenseAlgo weekRestRecompenseAlgo,
            List<BaseEvent> algorithmActivities,
            List<ObvoRa.DataModel.Containers.DriverActivity.DriverActivity> driverActivities,
            List<WeeklyRestActivity> previousRemovedEvents)
        {
            var driverActivitiesDeepCopy = driverActivities.ToList();
            // This mutates the caller's list, which is why callers pass copies.
            previousRemovedEvents.Add(restToRemove);
            foreach (var toRemove in previousRemovedEvents)
            {
                // An algorithm event is dropped only when its type, start and end all match a
                // removed rest.
                algorithmActivities = algorithmActivities
                 .Where(x => x.GetType() != toRemove.GetType()
                    || x.StartTime != toRemove.StartTime
                    || x.EndTime != toRemove.EndTime)
                    .ToList();

                // A driver activity is dropped when its start or its end equals that of a removed
                // rest. Example: an activity starting at the rest's start but ending elsewhere is
                // also dropped.
                driverActivitiesDeepCopy = driverActivitiesDeepCopy
               .Where(x => x.StartTime != toRemove.StartTime
                  && x.EndTime != toRemove.EndTime)
                  .ToList();
            }

            // The weekly algorithm receives fresh clones, so the algorithmActivities list itself
            // is not processed.
            weekRestViolationAlgo.Processs(driverActivitiesDeepCopy, algorithmActivities
                .Select(x => (BaseEvent)x.Clone()).ToList());

            // The daily-rest stage sees the base events plus the new weekly-rest output, sorted by
            // start time.
            var weekRestAndViolationAlgoEvents = new List<BaseEvent>(_postAlgorithmEventsOrdered);
            weekRestAndViolationAlgoEvents.AddRange(weekRestViolationAlgo.AlgorithmEvents);
            _dailyRestViolationAlgo.PostAlgorithmEventsOrdered = weekRestAndViolationAlgoEvents
                      .OrderBy(i => i.StartTime)
                      .ToList();

            // The shared daily-rest algorithm is reprocessed here, so its AlgorithmEvents reflect
            // the most recent attempt. It is given the unfiltered driverActivities.
            var queueToProcessTemp = _dailyRestEvents.Select(x => x.Clone()).Cast<BaseEvent>().ToList();
            _dailyRestViolationAlgo.Processs(driverActivities, queueToProcessTemp);

            // The recompense stage sees the base events plus both the weekly and the daily output,
            // so recompense is judged against the rests as they now stand.
            weekRestAndViolationAlgoEvents = new List<BaseEvent>(_postAlgorithmEventsOrdered);
            weekRestAndViolationAlgoEvents.AddRange(weekRestViolationAlgo.AlgorithmEvents);
            weekRestAndViolationAlgoEvents.AddRange(_dailyRestViolationAlgo.AlgorithmEvents);
            weekRestRecompenseAlgo.PostAlgorithmEventsOrdered = weekRestAndViolationAlgoEvents
                      .OrderBy(i => i.StartTime)
                      .ToList();

            var queueToProcess = _recompenseEvents.Select(x => x.Clone()).Cast<BaseEvent>().ToList();
            weekRestRecompenseAlgo.Processs(driverActivitiesDeepCopy, queueToProcess);

            var violationsAfter = weekRestViolationAlgo.Violations.ToList();
            violationsAfter.AddRange(weekRestRecompenseAlgo.Violations);
            // Both sides are scored with the same combinePenalties setting.
            var previousPenalty = _previousViolations.CalculatePenaltyForViolations(_combinePenalties);
            var newPenalty = violationsAfter.CalculatePenaltyForViolations(_combinePenalties);
            // An equal penalty counts as failure, so a change that brings no gain is never kept.
            if (newPenalty >= previousPenalty)
            {
                return new ReductionResult()
                {
                    Result = false,
                    NewRecompenseViolation = GetNewRecompenseViolation(_previousViolations, violationsAfter)
                };
            }
            return new ReductionResult()
            {
                Result = true
            };
        }

        /// <summary>
        /// Returns the first NoWeekRestRecompenseViolation in afterViolations whose start time did
        /// not occur among the earlier recompense violations, or null if there is none. Matching is
        /// by start time only.
        /// </summary>
        private IDriverViolation GetNewRecompenseViolation(List<IDriverViolation> beforeViolations, List<IDriverViolation> afterViolations)
        {
            var beforeRecompenseViolations = new HashSet<DateTime>(beforeViolations
                .Where(x => x is NoWeekRestRecompenseViolation)
                .ToList()
                .Select(x => x.ViolationStartTime));

            return afterViolations
                .Where(x => x is NoWeekRestRecompenseViolation)
                .ToList()
                .Where(x => !beforeRecompenseViolations.Contains(x.ViolationStartTime))
                .FirstOrDefault();
        }

        /// <summary>
        /// Result is true when the penalty dropped. NewRecompenseViolation is set only on failure
        /// and may still be null.
        /// </summary>
        private class ReductionResult
        {
            public bool Result { get; set; }
            public IDriverViolation NewRecompenseViolation { get; set; }
        }
    }
}
