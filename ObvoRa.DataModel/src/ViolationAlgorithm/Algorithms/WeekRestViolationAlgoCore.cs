/*
 * Assigns a driver's weekly rests to calendar weeks, moves rests across week borders where that
 * gives no more violations, and reports weekly-rest violations plus the final rest layout.
 * Processs runs a fixed pipeline over one shared List<WeekActivity>: fill and assign rests to
 * weeks, move or expand border rests forward, prune reduced rests, top up rest counts, try to move
 * reallocations back, apply mobility-package marking, prune and merge again, reallocate once more,
 * then check each pair of adjacent weeks. The helpers change the WeekRests lists of those week
 * objects in place, so the order of the steps decides the outcome. Results are read afterwards
 * through Violations and AlgorithmEvents.
 */
using Aladdin.HASP.Envelope;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    /// <summary>
    /// Holds its collaborators and flags from construction; each call to Processs replaces the
    /// results kept in _violation and _algorithmEvents.
    /// </summary>
    public class WeekRestViolationAlgoCore
    {
        /// <summary>
        /// Rebuilt at the start of each Processs call, so Violations returns null until Processs
        /// has run once.
        /// </summary>
        private List<IDriverViolation> _violation;
        /// <summary>
        /// After Processs, the rests left in the weeks, each tagged with its week start and ordered
        /// by StartTime.
        /// </summary>
        private List<WeeklyRestActivity> _algorithmEvents;

        private readonly List<ObvoRa.DataModel.Containers.DriverActivity.DriverActivity> _driverActivities;
        private readonly List<StartOfWeekActivity> _startOfWeeksOrdered;
        private readonly List<DailyRestActivity> _dailyRests;
        private readonly List<DriverPlace> _driverPlaces;
        /// <summary>
        /// Supplies the violation checks and the determinants (rest interval, rests per two weeks,
        /// minimal duration) used throughout the pipeline.
        /// </summary>
        private readonly IWeekRestViolationChecker _weekRestViolationChecker;
        /// <summary>
        /// Rests the recompense finder may draw on when CanRevertReducedRest checks whether a
        /// reduced rest could still be compensated.
        /// </summary>
        private readonly List<BaseEvent> _goodCandidatesForRecompensate;
        /// <summary>
        /// Wrapped in a new AlgorithmRests and handed to the mobility-package step during Processs.
        /// </summary>
        private readonly List<BaseEvent> _postAlgorithmEvents;
        private readonly bool _forceRegularRestInMobilityPackage;
        private readonly bool _checkCountryOnMobilityPackageViolation;
        private readonly bool _mobilityPackageWeeklyRestsAllowActivityStartTime;
        private readonly bool _recompenseWeekRestInFirstFreeSpace;
        private readonly bool _combinePenalties;
        private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
        private readonly DailyRestViolationAlgo _dailyRestViolationAlgo;
        private readonly ObvoRa.DataModel.Containers.Driver.Driver _driver;
        /// <summary>
        /// Built once from _goodCandidatesForRecompensate; CanRevertReducedRest works on a Copy of
        /// it so the rests it adds do not build up across calls.
        /// </summary>
        private readonly AlgorithmRests _goodCandidatesForRecompensateAlgorithmRests;

        public WeekRestViolationAlgoCore(List<ObvoRa.DataModel.Containers.DriverActivity.DriverActivity> driverActivities, List<StartOfWeekActivity> startOfWeeksOrdered, List<BaseEvent> goodCandidatesForRecompensate, IWeekRestViolationChecker weekRestViolationChecker, WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo, bool forceRegularRestInMobilityPackage, bool checkCountryOnMobilityPackageViolation, bool mobilityPackageWeeklyRestsAllowActivityStartTime, bool recompenseWeekRestInFirstFreeSpace, bool combinePenalties, List<DailyRestActivity> dailyRests, List<DriverPlace> driverPlaces, List<BaseEvent> postAlgorithmEvents, DailyRestViolationAlgo dailyRestViolationAlgo, ObvoRa.DataModel.Containers.Driver.Driver driver)
        {
            _driverActivities = driverActivities;
            _startOfWeeksOrdered = startOfWeeksOrdered;
            _dailyRests = dailyRests;
            _driverPlaces = driverPlaces;
            _postAlgorithmEvents = postAlgorithmEvents;
            _weekRestViolationChecker = weekRestViolationChecker;
            _goodCandidatesForRecompensate = goodCandidatesForRecompensate;
            _forceRegularRestInMobilityPackage = forceRegularRestInMobilityPackage;
            _checkCountryOnMobilityPackageViolation = checkCountryOnMobilityPackageViolation;
            _mobilityPackageWeeklyRestsAllowActivityStartTime = mobilityPackageWeeklyRestsAllowActivityStartTime;
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
            _recompenseWeekRestInFirstFreeSpace = recompenseWeekRestInFirstFreeSpace;
            _combinePenalties = combinePenalties;
            _dailyRestViolationAlgo = dailyRestViolationAlgo;
            // Made from the field assigned a few lines above, so that assignment must stay before
            // this one.
            _goodCandidatesForRecompensateAlgorithmRests = new AlgorithmRests(_goodCandidatesForRecompensate);
            _driver = driver;
        }
        /// <summary>
        /// Returns the list from the last Processs call, already passed through
        /// RemoveSameViolations.
        /// </summary>
        public IEnumerable<IDriverViolation> Violations { get { return _violation; } }
        public IEnumerable<WeeklyRestActivity> AlgorithmEvents { get { return _algorithmEvents; } }
        /// <summary>
        /// Whatever list this holds when Processs runs is given to each
        /// WeekRestRedundandReducedRemover built there, so it should be set before calling
        /// Processs.
        /// </summary>
        public List<IDriverViolation> NoWeekRestRecompenseViolations { get; set; }

        /// <summary>
        /// Expects weeklyRestsOrdered in time order; the week steps walk weeks by index, treat
        /// weeks[i], weeks[i + 1] and weeks[i + 2] as first, second and third week, and move rests
        /// only forward except in the revert step.
        /// </summary>
        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0)]
        public void Processs(List<WeeklyRestActivity> weeklyRestsOrdered)
        {

            // Fresh lists per call, so results of an earlier Processs call are not mixed in.
            _violation = new List<IDriverViolation>();
            _algorithmEvents = new List<WeeklyRestActivity>();

            // The pipeline works on the Clone() results of the caller's rests, which later steps
            // move between weeks and retag. FillWithRestsEnsuringRestInterval first fills the list
            // using MaxDistanceBetweenWeekRests and MinimalWeekRestDuration, and
            // AssignRestsToWeeks then splits the result by the ordered week starts into
            // WeekActivity objects.
            var weeks = WeeklyRestActivityExtension.AssignRestsToWeeks(WeeklyRestActivityFillerExtension.FillWithRestsEnsuringRestInterval(weeklyRestsOrdered.Select(x => (WeeklyRestActivity)x.Clone()).ToList(), _driverActivities, _weekRestViolationChecker.WeekRestViolationDeterminants.MaxDistanceBetweenWeekRests, _weekRestViolationChecker.MinimalWeekRestDuration), _startOfWeeksOrdered);

            // One remover and one expander serve the whole first pass; the later prune steps build
            // their own removers.
            var remover = new WeekRestRedundandReducedRemover(_weekRestViolationChecker, NoWeekRestRecompenseViolations, _dailyRestViolationAlgo, _dailyRests);
            var expander = new WeekRestDurationExpander(_weekRestViolationChecker);

            // reallocatedRests records border moves and allAvalibleRedundandReallocatedRests
            // records expansions; both are merged before RevertReallocatedRedundandRests, which
            // uses CurrentWeekIndex to find and undo them.
            List<ReallocatedRests> reallocatedRests = new List<ReallocatedRests>();
            List<ReallocatedRests> allAvalibleRedundandReallocatedRests = new List<ReallocatedRests>();
            // With a single week there is no border to move rests across, so the first-week
            // handling needs at least two weeks.
            if (weeks.Count > 1)
            {
                //handle first week 
                WeekActivity secondWeekActivity = weeks[0];
                WeekActivity thirdWeekActivity = weeks[1];
                // Moves every week-0 rest whose RealRestEndTime passes the start of week 1 into
                // week 1 without any violation check; this move is not recorded, so the revert
                // step never undoes it.
                ReallocateBorderedRest(secondWeekActivity, thirdWeekActivity);

                // A null first week marks this as the first-week case. The receiving week's index
                // (1) is recorded so that a later revert can find this expansion.
                TryExpandToAnotherWeek(null,
                                       secondWeekActivity, thirdWeekActivity, expander,
                                       allAvalibleRedundandReallocatedRests, 1, weeks);
            }

            // Runs for i = 0 to Count - 2, so every adjacent pair is visited once; at i = Count -
            // 2 the third week is null.
            for (int i = 0; i < weeks.Count - 1; i++)
            {
                var firstWeekActivity = weeks[i];
                var secondWeekActivity = weeks[i + 1];
                var thirdWeekActivity = i + 2 < weeks.Count ? weeks[i + 2] : null;

                // No border move is tried when the third week is the last week. When the third
                // week is null that test is false, so candidates are still computed, but the move
                // below does nothing because ReallocateRestFromOneToAnotherWeek ignores a null
                // target. Example with 4 weeks: i = 0 may move rests, i = 1 skips because week 3
                // is last, i = 2 computes with a null third week.
                var borderRestToReallocate = weeks.Last().Equals(thirdWeekActivity) ? null : GetBorderedRestToReallocate(firstWeekActivity, secondWeekActivity, weeks.GetPreviousTwoWeeksActivity(i), weeks.GetNextTwoWeeksActivity(i + 1));
                if (borderRestToReallocate != null && borderRestToReallocate.Any())
                {
                    // Keeps the moved rests and the index of the week that received them; -1
                    // stands for a null target, which the revert step skips.
                    reallocatedRests.Add(new ReallocatedRests
                    {
                        Rests = borderRestToReallocate.ToList(),
                        CurrentWeekIndex = thirdWeekActivity != null ? i + 2 : -1
                    });

                    // Rests leave the second week for the third, not the first week.
                    ReallocateRestFromOneToAnotherWeek(borderRestToReallocate, secondWeekActivity, thirdWeekActivity);
                }

                // Same last-week guard as the border move, so expansion never pushes a rest into
                // the final week; with a null third week the call still runs and records index -1.
                if (!weeks.Last().Equals(thirdWeekActivity))
                {
                    TryExpandToAnotherWeek(firstWeekActivity,
                                           secondWeekActivity, thirdWeekActivity, expander,
                                           allAvalibleRedundandReallocatedRests, (thirdWeekActivity != null ? i + 2 : -1), weeks);   
                }


                // Removes reduced rests from the second week only, after the moves above so the
                // remover sees the updated layout; the fourth-week argument is null in this pass.
                var redundandReducedRestTorRemove = remover.GetRedundandReducedRestToRemove(firstWeekActivity,
                                                                                            secondWeekActivity,
                                                                                            thirdWeekActivity, null,
                                                                                            weeks, false);
                if (redundandReducedRestTorRemove != null && redundandReducedRestTorRemove.Any())
                {
                    RemoveFromCollection(secondWeekActivity.WeekRests, redundandReducedRestTorRemove);
                }
            }

            // Tops up week rests through FillWithRestsEnsuringRestQuantity using the determinants,
            // after the first pass so its moves are already in place.
            WeekRestFillerExtension.FillWithRestsEnsuringRestQuantity(weeks, _driverActivities, _weekRestViolationChecker.WeekRestViolationDeterminants);

            // A copy taken now, so moves that the second border pass adds to reallocatedRests
            // later never reach the revert.
            var all = reallocatedRests.ToList();
            all.AddRange(allAvalibleRedundandReallocatedRests);
            RevertReallocatedRedundandRests(all, weeks);

            // The mobility-package step gets its own AlgorithmRests built from
            // _postAlgorithmEvents and marks rests in the week objects in place.
            WeekRestsMobilityPackageAlgo mobilityPackageAlgo = new WeekRestsMobilityPackageAlgo(_weekRestViolationChecker,
                                                                                                _weekRestRecompenseFinderAlgo,
                                                                                                _forceRegularRestInMobilityPackage,
                                                                                                _checkCountryOnMobilityPackageViolation,
                                                                                                _mobilityPackageWeeklyRestsAllowActivityStartTime,
                                                                                                _recompenseWeekRestInFirstFreeSpace,
                                                                                                _combinePenalties,
                                                                                                _driver,
                                                                                                _dailyRests,
                                                                                                _driverPlaces,
                                                                                                new AlgorithmRests(_postAlgorithmEvents));
            mobilityPackageAlgo.MarkMobilityPackageRests(weeks);

            // Pruning runs in the order reduced, regular, merge; each step reads the week lists as
            // the previous one left them.
            RemoveRedundandReducedRests(weeks);

            RemoveRedundandRegularRests(weeks);

            MergeRedundandRests(weeks);

            // Second border pass over the pruned weeks with the same guards as the first; it does
            // not expand rests, and the revert has already run, so these moves stay.
            for (int i = 0; i < weeks.Count - 1; i++)
            {
                var firstWeekActivity = weeks[i];
                var secondWeekActivity = weeks[i + 1];
                var thirdWeekActivity = i + 2 < weeks.Count ? weeks[i + 2] : null;

                var borderRestToReallocate = weeks.Last().Equals(thirdWeekActivity) ? null : GetBorderedRestToReallocate(firstWeekActivity, secondWeekActivity, weeks.GetPreviousTwoWeeksActivity(i), weeks.GetNextTwoWeeksActivity(i + 1));
                if (borderRestToReallocate != null && borderRestToReallocate.Any())
                {
                    reallocatedRests.Add(new ReallocatedRests
                    {
                        Rests = borderRestToReallocate.ToList(),
                        CurrentWeekIndex = thirdWeekActivity != null ? i + 2 : -1
                    });

                    ReallocateRestFromOneToAnotherWeek(borderRestToReallocate, secondWeekActivity, thirdWeekActivity);
                }
            }

            // Each adjacent pair is checked as one two-week window from the first week's start to
            // the second week's end, with the neighbouring two-week activity before and after as
            // context. Middle weeks fall in two windows, so the same violation can be reported
            // twice.
            for (int i = 0; i < weeks.Count - 1; i++)
            {
                var firstWeek = weeks[i];
                var secondWeek = weeks[i + 1];
                var twoWeekRests = WeekRestHelper.GetTwoWeekRests(firstWeek, secondWeek);
                var violationResult = _weekRestViolationChecker.ChcekViolation(twoWeekRests, firstWeek.StartTime, secondWeek.EndTime, weeks.GetPreviousTwoWeeksActivity(i), weeks.GetNextTwoWeeksActivity(i + 1));

                // Only the first week of each pair is emitted here, so every week except the last
                // is added once; the last is added after the loop.
                _algorithmEvents.AddRange(GetWeeklyRestActivity(firstWeek));

                if (violationResult.Any())
                    _violation.AddRange(violationResult);

            }
            // Guards weeks.Last(), which throws on an empty list.
            if (weeks.Any())
            {
                _algorithmEvents.AddRange(GetWeeklyRestActivity(weeks.Last()));
            }

            // Sorted by StartTime so the distance check sees rests in time order regardless of
            // which week list they came from.
            _algorithmEvents = _algorithmEvents.OrderBy(i => i.StartTime).ToList();
            // A global check of gaps between consecutive rests across all weeks, apart from the
            // two-week windows above.
            var intervalViolations = CheckAgainThatDistanceBetweenRestIsCorrect(_weekRestViolationChecker, _algorithmEvents);
            if (intervalViolations.Any())
                _violation.AddRange(intervalViolations);

            //usuniecie duplikatow
            _violation = _violation.RemoveSameViolations();
        }

        /// <summary>
        /// Runs WeekRestRedundandRegularMerger for every window of up to four consecutive weeks
        /// starting at each index, with null for weeks past the end. A new merger is built per
        /// window and receives the full list, so it may change any week.
        /// </summary>
        private void MergeRedundandRests(List<WeekActivity> weekActivities)
        {
            for (int i = 0; i < weekActivities.Count - 1; i++)
            {
                var firstWeekActivity = weekActivities[i];
                var secondWeekActivity = weekActivities[i + 1];
                var thirdWeekActivity = i + 2 < weekActivities.Count ? weekActivities[i + 2] : null;
                var fourthWeekActivity = i + 3 < weekActivities.Count ? weekActivities[i + 3] : null;

                WeekRestRedundandRegularMerger remover = new WeekRestRedundandRegularMerger(_weekRestViolationChecker);
                remover.MergeRedundandRegularRest(firstWeekActivity, secondWeekActivity, thirdWeekActivity,
                                                  fourthWeekActivity,
                                                  weekActivities);
            }
        }

        /// <summary>
        /// Calls the reduced-rest remover once with weeks 0 and 1 swapped, so week 0 is passed as
        /// the second week and its rests become the removal candidates, then once per index i,
        /// where week i + 1 is the candidate week. Example with 3 weeks: calls are (1, 0, 2, null),
        /// (0, 1, 2, null) and (1, 2, null, null).
        /// </summary>
        private void RemoveRedundandReducedRests(List<WeekActivity> weekActivities)
        {
            if (weekActivities.Count >= 2)
            {
                //handle first week 
                var secondWeekActivity = weekActivities[0];
                var firstWeekActivity = weekActivities[1];
                var thirdWeekActivity = 2 < weekActivities.Count ? weekActivities[2] : null;
                var fourthWeekActivity = 3 < weekActivities.Count ? weekActivities[3] : null;

                RemoveRedundandReducedRests(firstWeekActivity, secondWeekActivity, thirdWeekActivity, fourthWeekActivity,
                                            weekActivities);
            }

            for (int i = 0; i < weekActivities.Count - 1; i++)
            {
                var firstWeekActivity = weekActivities[i];
                var secondWeekActivity = weekActivities[i + 1];
                var thirdWeekActivity = i + 2 < weekActivities.Count ? weekActivities[i + 2] : null;
                var fourthWeekActivity = i + 3 < weekActivities.Count ? weekActivities[i + 3] : null;

                RemoveRedundandReducedRests(firstWeekActivity, secondWeekActivity, thirdWeekActivity, fourthWeekActivity,
                                            weekActivities);
            }
        }

        /// <summary>
        /// Builds a fresh remover per window and deletes whatever it returns from the second week
        /// only; a null or empty result leaves the weeks untouched.
        /// </summary>
        private void RemoveRedundandReducedRests(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity,
                                                 WeekActivity thirdWeekActivity, WeekActivity fourthWeekActivity,
                                                 List<WeekActivity> weekActivities)
        {
            WeekRestRedundandReducedRemover remover = new WeekRestRedundandReducedRemover(_weekRestViolationChecker, NoWeekRestRecompenseViolations, _dailyRestViolationAlgo, _dailyRests);
            var rest = remover.GetRedundandReducedRestToRemove(firstWeekActivity, secondWeekActivity, thirdWeekActivity,
                                                               fourthWeekActivity,
                                                               weekActivities, false);
            if (rest != null && rest.Any())
            {
                RemoveFromCollection(secondWeekActivity.WeekRests, rest);
            }
        }

        /// <summary>
        /// Same window order as RemoveRedundandReducedRests, including the swapped first-week call,
        /// but using WeekRestRedundandRegularRemover, which is not given
        /// NoWeekRestRecompenseViolations.
        /// </summary>
        private void RemoveRedundandRegularRests(List<WeekActivity> weekActivities)
        {
            if (weekActivities.Count >= 2)
            {
                //handle first week 
                var secondWeekActivity = weekActivities[0];
                var firstWeekActivity = weekActivities[1];
                var thirdWeekActivity = 2 < weekActivities.Count ? weekActivities[2] : null;
                var fourthWeekActivity = 3 < weekActivities.Count ? weekActivities[3] : null;

                RemoveRedundandRegularRests(firstWeekActivity, secondWeekActivity, thirdWeekActivity, fourthWeekActivity,
                                            weekActivities);
            }

            for (int i = 0; i < weekActivities.Count - 1; i++)
            {
                var firstWeekActivity = weekActivities[i];
                var secondWeekActivity = weekActivities[i + 1];
                var thirdWeekActivity = i + 2 < weekActivities.Count ? weekActivities[i + 2] : null;
                var fourthWeekActivity = i + 3 < weekActivities.Count ? weekActivities[i + 3] : null;

                RemoveRedundandRegularRests(firstWeekActivity, secondWeekActivity, thirdWeekActivity, fourthWeekActivity,
                                            weekActivities);
            }
        }

        /// <summary>
        /// The regular remover offers the same GetRedundandReducedRestToRemove call; its result is
        /// removed from the second week only.
        /// </summary>
        private void RemoveRedundandRegularRests(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity,
                                                 WeekActivity thirdWeekActivity, WeekActivity fourthWeekActivity,
                                                 List<WeekActivity> weekActivities)
        {
            WeekRestRedundandRegularRemover remover = new WeekRestRedundandRegularRemover(_weekRestViolationChecker, _dailyRestViolationAlgo, _dailyRests);
            var rest = remover.GetRedundandReducedRestToRemove(firstWeekActivity, secondWeekActivity, thirdWeekActivity,
                                                               fourthWeekActivity,
                                                               weekActivities, false);
            if (rest != null && rest.Any())
            {
                RemoveFromCollection(secondWeekActivity.WeekRests, rest);
            }
        }

        /// <summary>
        /// Records are handled from the highest CurrentWeekIndex down, so rests moved back into a
        /// week are already there when an earlier record is weighed. A record is only tried when
        /// its week has both a previous and a next week, so index -1, index 0 and the last index
        /// are skipped. Each undo is simulated on copies first and applied only if neither affected
        /// two-week window gets a higher penalty.
        /// </summary>
        private void RevertReallocatedRedundandRests(List<ReallocatedRests> reallocatedRests,
                                                     List<WeekActivity> weekActivities)
        {
            foreach (var rest in reallocatedRests.OrderByDescending(x => x.CurrentWeekIndex))
            {
                if (rest.CurrentWeekIndex != -1 && rest.CurrentWeekIndex - 1 >= 0 &&
                    rest.CurrentWeekIndex + 1 < weekActivities.Count)
                {
                    var previousWeek = weekActivities[rest.CurrentWeekIndex - 1];
                    var currentWeek = weekActivities[rest.CurrentWeekIndex];
                    var nextWeek = weekActivities[rest.CurrentWeekIndex + 1];

                    // Copies for the current-plus-next and previous-plus-current windows, so the
                    // simulation below leaves the real week lists alone.
                    var currentProcessedRests = new List<WeeklyRestActivity>(currentWeek.WeekRests);
                    currentProcessedRests.AddRange(nextWeek.WeekRests);

                    var previousProcessedRests = new List<WeeklyRestActivity>(previousWeek.WeekRests);
                    previousProcessedRests.AddRange(currentWeek.WeekRests);

                    // Baseline penalties of both windows before the undo;
                    // CalculatePenaltyForViolations with _combinePenalties turns each violation
                    // list into one number that can be compared.
                    var currentPrevChain =
                        _weekRestViolationChecker.ChcekViolation(currentProcessedRests,
                                                                currentWeek.StartTime,
                                                                nextWeek.EndTime,
                                                                weekActivities.GetPreviousTwoWeeksActivity(rest.CurrentWeekIndex),
                                                                weekActivities.GetNextTwoWeeksActivity(rest.CurrentWeekIndex + 1)).CalculatePenaltyForViolations(_combinePenalties);

                    var previousPrevChain =
                        _weekRestViolationChecker.ChcekViolation(previousProcessedRests,
                                                                 previousWeek.StartTime,
                                                                 currentWeek.EndTime,
                                                                 weekActivities.GetPreviousTwoWeeksActivity(rest.CurrentWeekIndex - 1),
                                                                 weekActivities.GetNextTwoWeeksActivity(rest.CurrentWeekIndex)).CalculatePenaltyForViolations(_combinePenalties);


                    // Simulates the undo: for an expansion the expanded rest leaves the current
                    // window, otherwise the moved rests do; the same rests join the previous
                    // window unless already there, and that list is re-sorted by StartTime.
                    RemoveFromCollection(currentProcessedRests, rest.ExpandedWeekRests ?? rest.Rests);
                    previousProcessedRests.AddRange((rest.ExpandedWeekRests ?? rest.Rests).Except(previousProcessedRests));
                    previousProcessedRests = previousProcessedRests.OrderBy(x => x.StartTime).ToList();

                    // The undo is applied only when the current window keeps at least one rest,
                    // neither penalty rises (equal is enough) and CanRevertReducedRest allows it.
                    // Example: baselines 2 and 3, simulated 2 and 1, so it is applied; simulated 3
                    // and 0 is refused because the current window got worse.
                    if (currentProcessedRests.Any() &&
                        _weekRestViolationChecker.ChcekViolation(currentProcessedRests, currentWeek.StartTime, nextWeek.EndTime,
                                                                 weekActivities.GetPreviousTwoWeeksActivity(rest.CurrentWeekIndex),
                                                                 weekActivities.GetNextTwoWeeksActivity(rest.CurrentWeekIndex + 1)).CalculatePenaltyForViolations(_combinePenalties) <= currentPrevChain &&
                        _weekRestViolationChecker.ChcekViolation(previousProcessedRests, previousWeek.StartTime,
                                                                 currentWeek.EndTime,
                                                                 weekActivities.GetPreviousTwoWeeksActivity(rest.CurrentWeekIndex - 1),
                                                                 weekActivities.GetNextTwoWeeksActivity(rest.CurrentWeekIndex)).CalculatePenaltyForViolations(_combinePenalties) <= previousPrevChain && 
                                                                 CanRevertReducedRest(rest, weekActivities, previousWeek))
                    {
                        // For an expansion the expanded rest is swapped back for the original
                        // first, so the original rest, not the expanded one, returns to the
                        // previous week.
                        if (rest.ExpandedWeekRests != null)
                        {
                            RemoveFromCollection(currentWeek.WeekRests, rest.ExpandedWeekRests);
                            currentWeek.WeekRests.AddRange(rest.Rests);
                        }

                        // Moves the rests from the current week back to the previous one.
                        ReallocateRestFromOneToAnotherWeek(rest.Rests, currentWeek, previousWeek);
                    }
                }
            }

            // A final prune pass over all weeks, since rests moved back can change which reduced
            // rests the remover picks.
            RemoveRedundandReducedRests(weekActivities);
        }

        /// <summary>
        /// Only restricts undos that involve a reduced rest: it takes the first rest in the record
        /// that is a WeeklyReducedRestActivity shorter than
        /// WeeklyRegularRestActivity.WeeklyRegularRestTime, and without one the undo is allowed.
        /// Otherwise the undo is refused when no recompense can be found for that rest placed in
        /// the previous week.
        /// </summary>
        private bool CanRevertReducedRest(ReallocatedRests restToRevert, List<WeekActivity> weekActivities,
                                          WeekActivity previousWeek)
        {
            var restToRevertCheck = restToRevert.Rests.FirstOrDefault(x => x.Duration < WeeklyRegularRestActivity.WeeklyRegularRestTime && x is WeeklyReducedRestActivity);
            if (restToRevertCheck == null)
                return true;

            // The candidate pool is a copy of the preset candidates plus every rest currently in
            // any week.
            var postAlgorithmRests = _goodCandidatesForRecompensateAlgorithmRests.Copy();
            weekActivities.SelectMany(x => x.WeekRests).ForEach(x => postAlgorithmRests.AddRest(x));

            // A clone is retagged to the previous week so the recompense duration and search are
            // computed as if the undo had happened, without changing the real rest.
            WeeklyReducedRestActivity remover = (WeeklyReducedRestActivity)restToRevertCheck.Clone();
            remover.FirstDayOfWeekTheRestBelongsTo = previousWeek.StartTime;
            TimeSpan additonRestTime = remover.GetRecompenseDuration();

            if (
                new WeekRestRecompenseFinder(_weekRestRecompenseFinderAlgo).FindRecompense(
                    _goodCandidatesForRecompensate, postAlgorithmRests, additonRestTime, remover) == null
                )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Delegates to IsDistanceBetweenRestCorrect; expects rests ordered by StartTime, as
        /// Processs passes them.
        /// </summary>
        private List<IDriverViolation> CheckAgainThatDistanceBetweenRestIsCorrect(IWeekRestViolationChecker violationChecker, List<WeeklyRestActivity> algorithmEventsOrdered)
        {


            return violationChecker.IsDistanceBetweenRestCorrect(algorithmEventsOrdered);
        }

        /// <summary>
        /// Asks the expander for a second-week rest that can become an expanded border rest. If
        /// there is one, the original is replaced by the expanded version in the second week, the
        /// swap is recorded under currentWeekIndex, and the expanded rest moves on to the third
        /// week. A null result changes nothing; with a null third week the expanded rest stays in
        /// the second week but the record is still added.
        /// </summary>
        private void TryExpandToAnotherWeek(WeekActivity firstWeekActivity,
                                            WeekActivity secondWeekActivity, WeekActivity thirdWeekActivity,
                                            WeekRestDurationExpander durationRestExpander,
                                            List<ReallocatedRests> realocatedRests, int currentWeekIndex,
                                            List<WeekActivity> weekActivities)
        {
            var result = durationRestExpander.GetRestToBecomeExpandedBorderRest(
                firstWeekActivity, secondWeekActivity, thirdWeekActivity, weekActivities);

            if (result == null)
                return;

            RemoveFromCollection(secondWeekActivity.WeekRests, new List<WeeklyRestActivity>() { result.OryginalWeekRest });
            secondWeekActivity.WeekRests.Add(result.ExpandedWeekRest);
            realocatedRests.Add(new ReallocatedRests
            {
                Rests = new List<WeeklyRestActivity>() { result.OryginalWeekRest },
                ExpandedWeekRests = new List<WeeklyRestActivity>() { result.ExpandedWeekRest },
                CurrentWeekIndex = currentWeekIndex
            });

            ReallocateRestFromOneToAnotherWeek(new List<WeeklyRestActivity>() { result.ExpandedWeekRest }, secondWeekActivity, thirdWeekActivity);
        }

        /// <summary>
        /// Returns rests of the two-week window to move into the following week, or null. It only
        /// tries when the window holds more rests than MinimalNumberOfWeekRestsPerTwoWeekPeriod,
        /// and only rests whose RealRestEndTime falls after the second week's end are candidates.
        /// </summary>
        private List<WeeklyRestActivity> GetBorderedRestToReallocate(WeekActivity firstWeekActivity,
                                                                     WeekActivity secondWeekActivity,
                                                                     List<WeeklyRestActivity> previousTwoWeekRests,
                                                                     List<WeeklyRestActivity> lasttwoWeekRests)
        {
            var firstAndSecondWeekRestCount = firstWeekActivity.WeekRests.Count() + secondWeekActivity.WeekRests.Count();

            var thirdWeekStartTime = secondWeekActivity.EndTime;
            var thirdWeekEndTime = thirdWeekStartTime.AddWeeksUtcIncludingDts(1);

            if (firstAndSecondWeekRestCount > _weekRestViolationChecker.WeekRestViolationDeterminants.MinimalNumberOfWeekRestsPerTwoWeekPeriod)
            {
                var twoWeekRests = WeekRestHelper.GetTwoWeekRests(firstWeekActivity, secondWeekActivity);

                var borderWeekRests = twoWeekRests.Where(i => i.RealRestEndTime > thirdWeekStartTime).ToList();
                if (!borderWeekRests.Any())
                    return null;

                // Subsets of the n candidates are tried as bit masks from 2^n - 1 down to 1, so
                // the full set comes first and the first acceptable subset wins. Example with n =
                // 2: masks 3 (both), 2 (second only), 1 (first only).
                long combinationCount = (long)Math.Pow(2, borderWeekRests.Count) - 1;
                for (long combinationIndex = combinationCount; combinationIndex > 0; combinationIndex--)
                {

                    var thirdColectionCombination = new List<WeeklyRestActivity>();
                    var tempTwoWeekRest = new List<WeeklyRestActivity>(twoWeekRests);
                    var firstAndSecondWeekCandidatesToReallocate =
                        GetRestCombination(combinationIndex, borderWeekRests);

                    // Drops rests whose start and end both lie outside the following week; a
                    // subset can shrink to nothing and is then skipped.
                    var firstAndSecondWeekRestToReallocateFiltered =
                        RemoveRestsCanNotBeReallocatedToWeek(firstAndSecondWeekCandidatesToReallocate,
                                                             thirdWeekStartTime, thirdWeekEndTime);

                    // The move is tried on a copy of the window and a scratch list, so the real
                    // weeks stay unchanged until the caller moves the returned rests.
                    ReallocateRestFromOneToAnotherWeek(firstAndSecondWeekRestToReallocateFiltered, tempTwoWeekRest,
                                                       thirdColectionCombination);
                    //check combination
                    if (thirdColectionCombination.Any())
                    {
                        var oldCombinationViolation = _weekRestViolationChecker.ChcekViolation(twoWeekRests,
                                                                                               firstWeekActivity.StartTime,
                                                                                               secondWeekActivity.EndTime,
                                                                                               previousTwoWeekRests,
                                                                                               lasttwoWeekRests);

                        var newCombinationViolation = _weekRestViolationChecker.ChcekViolation(tempTwoWeekRest,
                                                                                               firstWeekActivity.
                                                                                                   StartTime,
                                                                                               secondWeekActivity.EndTime,
                                                                                               previousTwoWeekRests,
                                                                                               lasttwoWeekRests);

                        // Compares violation counts, not penalties: the subset is accepted when
                        // the window has no more violations after the move than before, so 2
                        // before and 2 after is accepted.
                        if (oldCombinationViolation.Count >= newCombinationViolation.Count)
                        {
                            return firstAndSecondWeekRestToReallocateFiltered;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Moves every rest of the earlier week whose RealRestEndTime passes the later week's start
        /// into the later week; a null later week leaves everything in place.
        /// </summary>
        private void ReallocateBorderedRest(WeekActivity secondWeekActivity, WeekActivity thirdWeekActivity)
        {
            if (thirdWeekActivity == null)
            {
                return;
            }
            var borderWeekRests = secondWeekActivity.WeekRests.Where(i => i.RealRestEndTime > thirdWeekActivity.StartTime).ToList();
            ReallocateRestFromOneToAnotherWeek(borderWeekRests, secondWeekActivity, thirdWeekActivity);
        }

        /// <summary>
        /// Bit i of the mask selects allPossibleRestsToReallocate[i]. Example: mask 5 (binary 101)
        /// gives elements 0 and 2. The loop stops once no higher bit is set, and mask 0 is never
        /// passed by the caller.
        /// </summary>
        private List<WeeklyRestActivity> GetRestCombination(long combinationIndex,
                                                            List<WeeklyRestActivity> allPossibleRestsToReallocate)
        {
            var restsToReallocate = new List<WeeklyRestActivity>();
            int i = 0;
            do
            {
                if (((combinationIndex >> i) & 1) == 1)
                {
                    restsToReallocate.Add(allPossibleRestsToReallocate[i]);
                }
                i++;
            }
            while ((combinationIndex >> i) > 0);

            return restsToReallocate;
        }

        /// <summary>
        /// A rest is kept if its StartTime or EndTime lies within the inclusive range of the
        /// following week; a rest spanning that whole week with both ends outside is dropped.
        /// </summary>
        private List<WeeklyRestActivity> RemoveRestsCanNotBeReallocatedToWeek(List<WeeklyRestActivity> restsToReallocate,
                                                                              DateTime thirdWeekStartTime,
                                                                              DateTime thirdWeekEndTime)
        {
            var restsToReallocateFiltered = new List<WeeklyRestActivity>();
            foreach (var rest in restsToReallocate)
            {
                if ((thirdWeekStartTime <= rest.StartTime && thirdWeekEndTime >= rest.StartTime) ||
                    (thirdWeekStartTime <= rest.EndTime && thirdWeekEndTime >= rest.EndTime))
                {
                    restsToReallocateFiltered.Add(rest);
                }
            }
            return restsToReallocateFiltered;
        }

        /// <summary>
        /// A null target week makes this a no-op and leaves the rests in the source week; the loops
        /// in Processs reach this with a null third week.
        /// </summary>
        private void ReallocateRestFromOneToAnotherWeek(List<WeeklyRestActivity> restsToReallocate,
                                                        WeekActivity reallocateFromWeekActivity,
                                                        WeekActivity reallocateToWeekActivity)
        {
            if (reallocateToWeekActivity == null)
            {
                return;
            }
            ReallocateRestFromOneToAnotherWeek(restsToReallocate, reallocateFromWeekActivity.WeekRests,
                                               reallocateToWeekActivity.WeekRests);

        }

        /// <summary>
        /// Adds to the target before removing from the source; rests not present in the source are
        /// just added to the target.
        /// </summary>
        private void ReallocateRestFromOneToAnotherWeek(List<WeeklyRestActivity> restsToReallocate,
                                                        List<WeeklyRestActivity> reallocateFromWeekActivity,
                                                        List<WeeklyRestActivity> reallocateToWeekActivity)
        {
            reallocateToWeekActivity.AddRange(restsToReallocate);
            RemoveFromCollection(reallocateFromWeekActivity, restsToReallocate);
        }

        /// <summary>
        /// List&lt;T&gt;.Remove matches by Equals and deletes one occurrence per listed element;
        /// elements not found are ignored.
        /// </summary>
        private void RemoveFromCollection(List<WeeklyRestActivity> removeFromCollection,
                                          List<WeeklyRestActivity> elementsToRemove)
        {
            foreach (var item in elementsToRemove)
            {
                removeFromCollection.Remove(item);
            }
        }

        /// <summary>
        /// Stamps each rest with its week's StartTime in place, so the objects kept in the week
        /// change too, and returns them in a new list.
        /// </summary>
        private List<WeeklyRestActivity> GetWeeklyRestActivity(WeekActivity weekActivity)
        {
            var firstDayOfWeek = weekActivity.StartTime;
            var list = new List<WeeklyRestActivity>();
            foreach (var weeklyRest in weekActivity.WeekRests)
            {
                weeklyRest.FirstDayOfWeekTheRestBelongsTo = firstDayOfWeek;
                list.Add(weeklyRest);
            }
            return list;
        }

        /// <summary>
        /// Record of one move or expansion: Rests are the rests before the change,
        /// ExpandedWeekRests the replacement when a rest was expanded (null otherwise), and
        /// CurrentWeekIndex the week now holding them, or -1 when there is no receiving week.
        /// </summary>
        private class ReallocatedRests
        {
            public List<WeeklyRestActivity> Rests { get; set; }
            public List<WeeklyRestActivity> ExpandedWeekRests { get; set; }
            public int CurrentWeekIndex { get; set; }
        }
    }
}
