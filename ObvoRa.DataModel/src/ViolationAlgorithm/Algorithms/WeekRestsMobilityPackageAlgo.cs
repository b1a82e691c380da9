/*
 * Finds pairs of consecutive reduced weekly rests that can be flagged as mobility package rests,
 * and accepts a pair only when the flag clears a weekly rest time violation, lowers the penalty,
 * and leaves room to recompense the missing rest time. MarkMobilityPackageRests walks each pair of
 * adjacent weeks, merges their rests and asks the checker for a WeekRestTimeViolation. Where one
 * exists, it prices the current penalty, builds and orders candidate pairs, and tries them one by
 * one. A pair is tested by setting its flags for a trial run. The recompense is then found either
 * by recompense finders working on clones, or by moving the start of the next weekly rest later,
 * which can replace that rest with a reduced one or move it into the following week. The WeekRests
 * lists of the passed weeks are changed in place, and _postAlgorithmRests receives every week rest
 * before any pair is tried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.ViolationsCharges;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    /// <summary>
    /// Holds the flags and lookup lists for one run, so one instance is built per driver and the
    /// data it is given.
    /// </summary>
    public class WeekRestsMobilityPackageAlgo
    {
        private readonly IWeekRestViolationChecker _weekRestViolationChecker;
        private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;

        /// <summary>
        /// Daily rests searched by start time through the SortedList helpers; a weekly rest's
        /// recompense is measured from the daily rest that covers its start.
        /// </summary>
        private readonly List<DailyRestActivity> _dailyRests;
        /// <summary>
        /// Driver place records searched by start time to decide whether a rest was taken abroad.
        /// </summary>
        private readonly List<DriverPlace> _driverPlaces;
        /// <summary>
        /// Rest collection that the recompense finders check for occupied time;
        /// MarkMobilityPackageRests adds every week rest to it before any candidate is tried.
        /// </summary>
        private readonly AlgorithmRests _postAlgorithmRests;
        /// <summary>
        /// When set, CanReplaceRegularRest always refuses to turn the next regular weekly rest into
        /// a reduced one.
        /// </summary>
        private readonly bool _forceRegularRestInMobilityPackage;
        /// <summary>
        /// When cleared, IsForeignRest treats every rest as foreign.
        /// </summary>
        private readonly bool _checkCountryOnMobilityPackageViolation;
        /// <summary>
        /// When set, GetRestStartMaxDate lets the moved rest start as late as the end of its daily
        /// rest.
        /// </summary>
        private readonly bool _mobilityPackageWeeklyRestsAllowActivityStartTime;
        /// <summary>
        /// When set, TryFitRecompenseForRests skips the combined recompense search and always
        /// recompenses the two rests separately, first rest first.
        /// </summary>
        private readonly bool _recompenseWeekRestInFirstFreeSpace;
        /// <summary>
        /// Passed to CalculatePenaltyForViolations to choose how the charges are summed.
        /// </summary>
        private readonly bool _combinePenalties;
        private readonly Driver _driver;

        public WeekRestsMobilityPackageAlgo(IWeekRestViolationChecker weekRestViolationChecker, WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo, bool forceRegularRestInMobilityPackage, bool checkCountryOnMobilityPackageViolation, bool mobilityPackageWeeklyRestsAllowActivityStartTime, bool recompenseWeekRestInFirstFreeSpace, bool combinePenalties, Driver driver, List<DailyRestActivity> dailyRests, List<DriverPlace> driverPlaces, AlgorithmRests postAlgorithmRests)
        {
            _weekRestViolationChecker = weekRestViolationChecker;
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
            _forceRegularRestInMobilityPackage = forceRegularRestInMobilityPackage;
            _checkCountryOnMobilityPackageViolation = checkCountryOnMobilityPackageViolation;
            _mobilityPackageWeeklyRestsAllowActivityStartTime = mobilityPackageWeeklyRestsAllowActivityStartTime;
            _recompenseWeekRestInFirstFreeSpace = recompenseWeekRestInFirstFreeSpace;
            _combinePenalties = combinePenalties;
            _dailyRests = dailyRests;
            _driverPlaces = driverPlaces;
            // The instance keeps what Copy returns, and adds week rests only to that object.
            _postAlgorithmRests = postAlgorithmRests.Copy();
            _driver = driver;
        }

        /// <summary>
        /// Changes the WeekRests lists of weekActivities and the flags and times of their rests;
        /// the list is read in order as consecutive weeks.
        /// </summary>
        public void MarkMobilityPackageRests(List<WeekActivity> weekActivities)
        {
            // Every week rest is registered first, so that a recompense search never places
            // recompense time over an existing weekly rest.
            weekActivities.SelectMany(x => x.WeekRests).ForEach(x => _postAlgorithmRests.AddRest(x));

            // Each window covers weeks i and i+1, so windows overlap by one week, and the last
            // week is only ever the second week of a window.
            for (var i = 0; i < weekActivities.Count - 1; i++)
            {
                var firstWeekActivity = weekActivities[i];
                var secondWeekActivity = weekActivities[i + 1];

                // Windows whose first week starts before the mobility package date are left
                // unchecked.
                if (firstWeekActivity.StartTime < ViolationAmountsChangesHistory.MobilityPackage)
                    continue;

                // The merged list holds the same rest objects as the weeks, so flags set on
                // candidates show up in weekActivities.
                var twoWeekRests = firstWeekActivity.WeekRests.ToList();
                twoWeekRests.AddRange(secondWeekActivity.WeekRests);
                twoWeekRests = twoWeekRests.OrderBy(x => x.StartTime).ToList();

                // Only a WeekRestTimeViolation starts the search; any other violation type in the
                // result leaves the window unchanged.
                if (_weekRestViolationChecker.ChcekViolation(twoWeekRests,
                    firstWeekActivity.StartTime,
                    secondWeekActivity.EndTime,
                    weekActivities.GetPreviousTwoWeeksActivity(i),
                    weekActivities.GetNextTwoWeeksActivity(i + 1)).Any(x => x.GetType() == typeof(WeekRestTimeViolation)))
                {
                    // The baseline penalty, taken before any flag is set, is the value a candidate
                    // must beat in IsViolationCleardAfterMp.
                    var previousViolationCharge = CalculateViolations(twoWeekRests, firstWeekActivity.StartTime, secondWeekActivity.EndTime, i, weekActivities);

                    var mobilityPackageRestCandidates = GetMobilityPackageRestsCandidates(twoWeekRests);
                    // The latest date the next rest may start, counted from the previous week's
                    // last rest, decides the order in which candidates are tried.
                    mobilityPackageRestCandidates = ReorderCandidates(mobilityPackageRestCandidates, GetMaxDateRestMustStart(i, weekActivities));

                    TryToSetMobilityPackageRests(mobilityPackageRestCandidates, twoWeekRests, weekActivities, i, previousViolationCharge );
                }
            }
        }

        /// <summary>
        /// Returns null for the first week, for a previous week with no rests, and for a last rest
        /// that is open-ended.
        /// </summary>
        private DateTime? GetMaxDateRestMustStart(int weekIndex, List<WeekActivity> weekActivities)
        {
            if (weekIndex <= 0)
                return null;

            var previousWeekActivity = weekActivities[weekIndex - 1];
            if (!previousWeekActivity.WeekRests.Any())
                return null;

            // The rest with the latest start in the previous week is the reference point for the
            // distance limit.
            var lastWeeklyRest = previousWeekActivity.WeekRests.OrderBy(x => x.StartTime).Last();

            // An EndTime of DateTime.MaxValue marks an open-ended rest, and adding a TimeSpan to
            // it would throw.
            if (lastWeeklyRest.EndTime >= DateTime.MaxValue)
                return null;

            return lastWeeklyRest.EndTime + _weekRestViolationChecker.WeekRestViolationDeterminants.MaxDistanceBetweenWeekRests;
        }

        /// <summary>
        /// Example: with a max date on Wednesday and candidates starting Mon, Tue, Thu and Fri, the
        /// result is Tue, Mon, Thu, Fri. Pairs starting before the limit come latest first, and the
        /// rest keep their input order.
        /// </summary>
        private List<List<WeeklyRestActivity>> ReorderCandidates(List<List<WeeklyRestActivity>> candidates, DateTime? maxDateRestMustStart)
        {
            // With no limit the list is only sorted latest first, and no size filter is applied.
            if (!maxDateRestMustStart.HasValue)
                return candidates.OrderByDescending(x => x.First().StartTime).ToList();

            // Lists shorter than two are dropped in this branch; the candidate builder only ever
            // makes pairs.
            var candidatesBeforeMaxDateMustStart = candidates.Where(x => x.Count >= 2 && x.First().StartTime < maxDateRestMustStart.Value).ToList();
            var candidatesAfterMaxDateMustStart = candidates.Where(x => x.Count >= 2 && x.First().StartTime >= maxDateRestMustStart.Value).ToList();

            var reorderedCandidates = candidatesBeforeMaxDateMustStart.OrderByDescending(x => x.First().StartTime).ToList();
            reorderedCandidates.AddRange(candidatesAfterMaxDateMustStart);

            return reorderedCandidates;
        }

        /// <summary>
        /// Sums the penalty of the current two-week window and of its neighbouring windows, 14 days
        /// earlier and 14 days later. The current rests act as the following or preceding context
        /// of those windows, so a change to the current rests that only shifts a violation into a
        /// neighbouring window does not lower the total.
        /// </summary>
        private decimal CalculateViolations(List<WeeklyRestActivity> twoWeekRests, DateTime firstWeekStartTime, DateTime secondWeekEndTime, int index, List<WeekActivity> weekActivities)
        {
            var violationsCharges = _weekRestViolationChecker.ChcekViolation(twoWeekRests, firstWeekStartTime, secondWeekEndTime,
                weekActivities.GetPreviousTwoWeeksActivity(index),
                weekActivities.GetNextTwoWeeksActivity(index + 1)).ToList();

            // The earlier window is added only when two weeks exist before index.
            if (index - 2 >= 0)
            {
                violationsCharges.AddRange(_weekRestViolationChecker.ChcekViolation(weekActivities.GetPreviousTwoWeeksActivity(index),
                                                                                    firstWeekStartTime.AddDays(-14),
                                                                                    secondWeekEndTime.AddDays(-14),
                                                                                    weekActivities.GetPreviousTwoWeeksActivity(index - 2),
                                                                                    twoWeekRests));
            }
            // The later window is added only when weeks index+2 and index+3 exist;
            // CanReplaceRegularRest uses the same limit.
            if (index + 3 < weekActivities.Count)
            {
                violationsCharges.AddRange(_weekRestViolationChecker.ChcekViolation(weekActivities.GetNextTwoWeeksActivity(index + 1),
                                                                                    firstWeekStartTime.AddDays(14),
                                                                                    secondWeekEndTime.AddDays(14),
                                                                                    twoWeekRests,
                                                                                    weekActivities.GetNextTwoWeeksActivity(index + 3)));
            }

            return violationsCharges.CalculatePenaltyForViolations(_combinePenalties);
        }

        /// <summary>
        /// Stops at the first pair that is accepted, so at most one pair per window gets its flags
        /// set here.
        /// </summary>
        private void TryToSetMobilityPackageRests(List<List<WeeklyRestActivity>> mobilityPackageRestsCandidates, List<WeeklyRestActivity> twoWeekRests, List<WeekActivity> weekActivities, int index, decimal previousViolationsCharges)
        {
            // Candidates are tried in the order built in ReorderCandidates, and the first pair
            // that clears the violation and fits its recompense wins; later pairs are not tried.
            foreach (var restsCandidate in mobilityPackageRestsCandidates)
            {
                // Pairs are the only shape that the two-rest recompense logic below can handle.
                if (restsCandidate.Count != 2)
                    continue;

                if (!IsViolationCleardAfterMp(restsCandidate, twoWeekRests, weekActivities, index, previousViolationsCharges))
                    continue;

                if (TryFitRecompenseForRests(twoWeekRests, restsCandidate[0], restsCandidate[1], weekActivities, index))
                {
                    restsCandidate.ForEach(x => x.IsMobilityPackageRest = true);
                    return;
                }
            }
        }

        /// <summary>
        /// Example: with a baseline of 500 the pair passes only if the window has no time violation
        /// left and the recomputed total is below 500. A total of exactly 500 is rejected.
        /// </summary>
        private bool IsViolationCleardAfterMp(List<WeeklyRestActivity> mobilityPackageRests, List<WeeklyRestActivity> twoWeekRests, List<WeekActivity> weekActivities, int index, decimal previousViolationsCharges)
        {
            // The flags are set only for this trial so the checker evaluates the pair as mobility
            // package rests. They are always restored to their earlier values below, and the
            // caller sets them again only after the recompense also fits.
            var previousFlags = mobilityPackageRests.Select(x => x.IsMobilityPackageRest).ToList();
            mobilityPackageRests.ForEach(x => x.IsMobilityPackageRest = true);

            var isMpPeriodCleardFromViolation = _weekRestViolationChecker.ChcekViolation(twoWeekRests,
                weekActivities[index].StartTime, weekActivities[index + 1].EndTime,
                weekActivities.GetPreviousTwoWeeksActivity(index), weekActivities.GetNextTwoWeeksActivity(index + 1))
                                                           .All(x => x.GetType() != typeof(WeekRestTimeViolation));
            var violationChargeAfterMp = CalculateViolations(twoWeekRests, weekActivities[index].StartTime, weekActivities[index + 1].EndTime,
                index, weekActivities);

            for (var k = 0; k < mobilityPackageRests.Count; k++)
                mobilityPackageRests[k].IsMobilityPackageRest = previousFlags[k];

            // A strictly lower total is required, so a pair that clears the window but moves an
            // equal charge into a neighbouring window is refused.
            return isMpPeriodCleardFromViolation && violationChargeAfterMp < previousViolationsCharges;
        }

        /// <summary>
        /// Returns true when the shortfall of both rests can be recompensed. Side effects: first,
        /// later rest times are pushed out, a regular next rest may be replaced by a reduced one,
        /// or a rest may move to the next week; then the period end times of the pair are set. A
        /// false return can still follow moves made through TryMoveFirstWeekRestToFitRecompense.
        /// </summary>
        private bool TryFitRecompenseForRests(List<WeeklyRestActivity> twoWeeksRests, WeeklyRestActivity firstRest, WeeklyRestActivity secondRest,
            List<WeekActivity> weekActivities, int currentWeekIndex)
        {
            // The recompense must fit before the weekly rest that follows the second rest, looked
            // for within four weeks from the current one.
            var nextWeeklyRestActivity = GetNextWeekActivityAfterRest(secondRest, weekActivities, currentWeekIndex);

            // With no following rest there is no end for the mobility package period, so the pair
            // is refused.
            if (nextWeeklyRestActivity == null)
                return false;

            // The search starts at the current week, and null results are handled by
            // TryMoveFirstWeekRestToFitRecompense returning null.
            var weekActivityContainingNextWeeklyRestActivity = GetWeekActivityContainingRest(weekActivities, nextWeeklyRestActivity, currentWeekIndex);

            var canReplaceRegularRest = CanReplaceRegularRest(weekActivities, currentWeekIndex, nextWeeklyRestActivity, twoWeeksRests);

            // Each value is the time by which the rest falls short of the regular weekly rest
            // length, or zero.
            var firstRestTimeToRecompense = GetTimeToRecompense(firstRest);
            var secondRestTimeToRecompense = GetTimeToRecompense(secondRest);

            RecompenseResult recompenseResult;
            // The move-based path runs in first-free-space mode or when the combined search on
            // clones finds no recompense; otherwise the rests stay in place and only the period
            // end times below are set.
            if (_recompenseWeekRestInFirstFreeSpace || CanFitRecompenseBeforeNextRest(firstRestTimeToRecompense, secondRestTimeToRecompense, firstRest, secondRest, nextWeeklyRestActivity) == false)
            {
                var dailyRestForNextWeeklyRestActivity = GetDailyRestForWeeklyRest(nextWeeklyRestActivity);

                if (dailyRestForNextWeeklyRestActivity == null)
                    return false;

                // Reports which of the two rests, if any, the separate finder could recompense
                // before the daily rest that covers the next weekly rest.
                recompenseResult = CanFitRecompenseBeforeNextRestOnSeparateRests(firstRest, secondRest, dailyRestForNextWeeklyRestActivity);

                if (_recompenseWeekRestInFirstFreeSpace)
                {
                    if (recompenseResult == RecompenseResult.FirstRestRecompensed || recompenseResult == RecompenseResult.BothRestsRecompensed)
                    {
                        // In first-free-space mode, a first rest that already has its recompense
                        // needs none from the moved rest, so only the second shortfall is counted.
                        firstRestTimeToRecompense = TimeSpan.Zero;
                    }
                }

                var newNextWeeklyRestActivity =
                    TryMoveFirstWeekRestToFitRecompense(nextWeeklyRestActivity, dailyRestForNextWeeklyRestActivity, weekActivityContainingNextWeeklyRestActivity, secondRest, firstRestTimeToRecompense, secondRestTimeToRecompense, canReplaceRegularRest, recompenseResult);

                // When both rests were recompensed separately, no move is needed, and a failed
                // move does not refuse the pair.
                if (newNextWeeklyRestActivity == null && recompenseResult != RecompenseResult.BothRestsRecompensed)
                    return false;

                // A rest pushed past the start of the following week is moved into that week's
                // list so that week membership matches start times.
                TryToMoveWeekRestToNextWeek(newNextWeeklyRestActivity, weekActivityContainingNextWeeklyRestActivity, weekActivities);

                if (newNextWeeklyRestActivity != null)
                {
                    nextWeeklyRestActivity = newNextWeeklyRestActivity;
                }

            }
            firstRest.HasNextMobilityPackageRest = true;
            // An end time already set on the first rest is kept, for example from an earlier pair
            // in which it was the second rest; the second rest's end time is always overwritten.
            firstRest.MobilityPackagePeriodEndTime = firstRest.MobilityPackagePeriodEndTime ?? (nextWeeklyRestActivity == null ? (DateTime?)null : nextWeeklyRestActivity.StartTime);

            secondRest.MobilityPackagePeriodEndTime = nextWeeklyRestActivity == null ? (DateTime?)null : nextWeeklyRestActivity.StartTime;

            return true;
        }

        /// <summary>
        /// Does nothing for a null rest, for the last week, or when the rest still starts before
        /// the next week begins.
        /// </summary>
        private void TryToMoveWeekRestToNextWeek(WeeklyRestActivity restToCheck, WeekActivity weekContainingRestToCheck, List<WeekActivity> weekActivities)
        {
            if (restToCheck == null)
                return;

            var indexOfWeekContainingRestToCheck = weekActivities.IndexOf(weekContainingRestToCheck);

            if (indexOfWeekContainingRestToCheck + 1 >= weekActivities.Count)
                return;

            if (weekActivities[indexOfWeekContainingRestToCheck + 1].StartTime > restToCheck.StartTime)
                return;

            weekContainingRestToCheck.WeekRests.Remove(restToCheck);
            weekActivities[indexOfWeekContainingRestToCheck + 1].WeekRests.Add(restToCheck);
            // The list is re-sorted because other steps take the rest order by StartTime.
            weekActivities[indexOfWeekContainingRestToCheck + 1].WeekRests = weekActivities[indexOfWeekContainingRestToCheck + 1].WeekRests.OrderBy(x => x.StartTime).ToList();
        }

        /// <summary>
        /// Counts a rest as foreign when the driver place recorded just before its end started no
        /// more than one hour before the rest began and has a nation code other than the driver's.
        /// </summary>
        private bool IsForeignRest(WeeklyRestActivity rest)
        {
            if (!_checkCountryOnMobilityPackageViolation)
                return true;

            // -1 means no place record fits, and the rest then counts as domestic.
            var prevDriverPlaceIndex = _driverPlaces.SortedListGetFirstLessStartTimeBased(rest.EndTime);
            if (prevDriverPlaceIndex == -1)
                return false;

            // A place recorded more than an hour before the rest start is taken as too old to show
            // where the rest was spent.
            if (_driverPlaces[prevDriverPlaceIndex].StartTime < rest.StartTime.AddHours(-1))
                return false;

            // When the driver has no country, the fixed code 40 is used for the comparison.
            var driverCountryNationCode = _driver.Country?.NationId ?? 40;

            if (_driverPlaces[prevDriverPlaceIndex].NationCode == driverCountryNationCode)
                return false;

            return true;
        }

        /// <summary>
        /// Decides whether the next regular weekly rest may be turned into a reduced one. Where two
        /// weeks exist on either side, each four-week span made of those two weeks and the current
        /// two must keep more than two regular rests.
        /// </summary>
        private bool CanReplaceRegularRest(List<WeekActivity> weekActivities, int index, WeeklyRestActivity nextWeekActivity, List<WeeklyRestActivity> twoWeeksRests)
        {
            if (_forceRegularRestInMobilityPackage)
                return false;

            // A reduced next rest stays reduced, so no regular rest is lost and the count checks
            // are skipped.
            if (nextWeekActivity is WeeklyReducedRestActivity)
                return true;

            if (index >= 2)
            {
                // Example: one regular rest in the two earlier weeks plus one in the current two
                // gives 2, so the replacement is refused.
                if (weekActivities.GetPreviousTwoWeeksActivity(index).Count(x => x is WeeklyRegularRestActivity) + twoWeeksRests.Count(x => x is WeeklyRegularRestActivity) <= 2)
                    return false;
            }

            if (index < weekActivities.Count - 3)
            {
                if (weekActivities.GetNextTwoWeeksActivity(index + 1).Count(x => x is WeeklyRegularRestActivity) + twoWeeksRests.Count(x => x is WeeklyRegularRestActivity) <= 2)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Example: a rest 10 hours shorter than WeeklyRegularRestTime gives 10 hours; a rest of
        /// that length or longer gives zero.
        /// </summary>
        private TimeSpan GetTimeToRecompense(WeeklyRestActivity mobilityPackageWeeklyRest)
        {
            if (mobilityPackageWeeklyRest.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime)
                return TimeSpan.Zero;

            return WeeklyRegularRestActivity.WeeklyRegularRestTime - mobilityPackageWeeklyRest.RestDuration;
        }

        /// <summary>
        /// Pushes the start of the next weekly rest later so that the gap after its daily rest's
        /// RealRestEndTime holds the recompense. Returns the rest that now stands in the week,
        /// which is either the same object or a new reduced rest, or null when the move cannot hold
        /// enough time.
        /// </summary>
        private WeeklyRestActivity TryMoveFirstWeekRestToFitRecompense(WeeklyRestActivity restToMove, DailyRestActivity dailyRestForRestToMove, WeekActivity weekActivityWithRestToMove,
            WeeklyRestActivity lastMobilityPackageRest, TimeSpan firstRestTimeToRecompense, TimeSpan secondRestTimeToRecompense, bool canReduceRegularRest, RecompenseResult recompenseResult)
        {
            // Rests with ferry or train times are never moved.
            if (restToMove == null || restToMove.FerryTrainEntryStartTime != null || restToMove.FerryTrainExitStartTime != null || lastMobilityPackageRest == null || weekActivityWithRestToMove == null)
                return null;

            var restStartMaxDate = GetRestStartMaxDate(dailyRestForRestToMove, restToMove, lastMobilityPackageRest);

            // When the weekly rest starts with its daily rest, the start before the move is kept
            // in ConditionalStartTime.
            if (dailyRestForRestToMove.StartTime == restToMove.StartTime)
            {
                restToMove.ConditionalStartTime = dailyRestForRestToMove.StartTime;
            }

            if (restToMove is WeeklyReducedRestActivity)
            {
                // The available time is limited by the reduced minimum that must remain and by the
                // latest allowed start.
                var reducedRestDurationToRecompense = GetMaxRecompenseTimeOnRest(restToMove, dailyRestForRestToMove.RealRestEndTime, firstRestTimeToRecompense + secondRestTimeToRecompense, restStartMaxDate, WeeklyReducedRestActivity.WeeklyReducedRestTime);

                if (!CanFitRecompenseForNextWeeklyRest(reducedRestDurationToRecompense, firstRestTimeToRecompense, secondRestTimeToRecompense, recompenseResult))
                    return null;

                // The reduced rest keeps its type and end, and only its start moves later.
                restToMove.StartTime = dailyRestForRestToMove.RealRestEndTime + reducedRestDurationToRecompense;
                return restToMove;
            }

            // for regular/weekly rest we want to calculate max recompense time the same way like for reduced rest, because we want to check if rest can be replaced later
            var regularRestDurationToRecompense = GetMaxRecompenseTimeOnRest(restToMove, dailyRestForRestToMove.RealRestEndTime, firstRestTimeToRecompense + secondRestTimeToRecompense, restStartMaxDate, WeeklyRegularRestActivity.WeeklyRegularRestTime);
            // The same rest is also measured as if only the reduced minimum had to remain, to see
            // whether shortening it to a reduced rest gives more room.
            var reducedRestDurationToRecompenseOnWeeklyRest = GetMaxRecompenseTimeOnRest(restToMove, dailyRestForRestToMove.RealRestEndTime, firstRestTimeToRecompense + secondRestTimeToRecompense, restStartMaxDate, WeeklyReducedRestActivity.WeeklyReducedRestTime);

            // The regular rest is replaced only when the reduced measure gives strictly more time
            // and CanReplaceRegularRest allowed it.
            if (reducedRestDurationToRecompenseOnWeeklyRest > regularRestDurationToRecompense && canReduceRegularRest)
            {
                if (!CanFitRecompenseForNextWeeklyRest(reducedRestDurationToRecompenseOnWeeklyRest, firstRestTimeToRecompense, secondRestTimeToRecompense, recompenseResult))
                    return null;

                var newReducedRest = new WeeklyReducedRestActivity()
                {
                    StartTime = dailyRestForRestToMove.RealRestEndTime + reducedRestDurationToRecompenseOnWeeklyRest,
                    EndTime = restToMove.EndTime,
                    RestActivityEndTime = restToMove.RestActivityEndTime,
                    ConditionalStartTime = restToMove.ConditionalStartTime
                };

                // The new object takes the old rest's place in its week, so later lookups find the
                // reduced rest instead.
                ReplaceRest(newReducedRest, restToMove, weekActivityWithRestToMove);

                return newReducedRest;
            }
            else
            {
                if (!CanFitRecompenseForNextWeeklyRest(regularRestDurationToRecompense, firstRestTimeToRecompense, secondRestTimeToRecompense, recompenseResult))
                    return null;

                // Otherwise the regular rest keeps its type, and its start moves by the
                // regular-based amount.
                restToMove.StartTime = dailyRestForRestToMove.RealRestEndTime + regularRestDurationToRecompense;
                return restToMove;
            }
        }

        /// <summary>
        /// Example: first shortfall 10 h, second 6 h, available 8 h. The sum of 16 h does not fit;
        /// with FirstRestRecompensed only 6 h is needed and the check passes; with
        /// SecondRestRecompensed 10 h is needed and it fails.
        /// </summary>
        private bool CanFitRecompenseForNextWeeklyRest(TimeSpan availableTimeToRecompense, TimeSpan firstRestTimeToRecompense, TimeSpan secondRestTimeToRecompense, RecompenseResult recompenseResult)
        {
            if (availableTimeToRecompense >= (firstRestTimeToRecompense + secondRestTimeToRecompense))
                return true;

            if (availableTimeToRecompense >= firstRestTimeToRecompense && recompenseResult == RecompenseResult.SecondRestRecompensed)
                return true;

            if (availableTimeToRecompense >= secondRestTimeToRecompense && recompenseResult == RecompenseResult.FirstRestRecompensed)
                return true;

            return false;
        }

        private DailyRestActivity GetDailyRestForWeeklyRest(WeeklyRestActivity weeklyRest)
        {
            // The daily rest at or before the weekly rest start is returned only if it has not
            // ended before that start, so it covers the start.
            var dailyRestsPrevIndex = _dailyRests.SortedListGetFirstLessOrEqualStartTimeBased(weeklyRest.StartTime);

            if (dailyRestsPrevIndex == -1 || _dailyRests[dailyRestsPrevIndex].EndTime < weeklyRest.StartTime)
                return null;

            return _dailyRests[dailyRestsPrevIndex];
        }

        /// <summary>
        /// The latest start for the moved rest: the maximum distance after the last mobility
        /// package rest ends, but never earlier than the rest's current start. When
        /// _mobilityPackageWeeklyRestsAllowActivityStartTime is set, the end of the daily rest is
        /// used instead of both.
        /// </summary>
        private DateTime GetRestStartMaxDate(DailyRestActivity dailyRest, WeeklyRestActivity restToMove, WeeklyRestActivity lastMobilityPackageRest)
        {
            var restStartMaxDate = lastMobilityPackageRest.EndTime + _weekRestViolationChecker.WeekRestViolationDeterminants.MaxDistanceBetweenWeekRests;

            if (restStartMaxDate < restToMove.StartTime)
            {
                restStartMaxDate = restToMove.StartTime;
            }

            if (_mobilityPackageWeeklyRestsAllowActivityStartTime)
            {
                restStartMaxDate = dailyRest.EndTime;
            }

            return restStartMaxDate;
        }

        /// <summary>
        /// Tests, on clones, whether both shortfalls can be recompensed together before the next
        /// weekly rest starts; the original rests are not changed.
        /// </summary>
        private bool CanFitRecompenseBeforeNextRest(TimeSpan firstRestTimeToRecompense, TimeSpan secondRestTimeToRecompense,
            WeeklyRestActivity firstRest, WeeklyRestActivity secondRest, WeeklyRestActivity nextWeeklyRestActivity)
        {
            var firstRestClone = firstRest?.Clone() as WeeklyReducedRestActivity;

            var secondRestClone = secondRest?.Clone() as WeeklyReducedRestActivity;

            // The result is false when either rest is not a WeeklyReducedRestActivity, because the
            // cast then gives null.
            if (firstRestClone == null || secondRestClone == null)
                return false;

            firstRestClone.IsMobilityPackageRest = true;
            secondRestClone.IsMobilityPackageRest = true;

            // The period end on the clones bounds where the finder may place the recompense.
            firstRestClone.MobilityPackagePeriodEndTime = nextWeeklyRestActivity.StartTime;
            secondRestClone.MobilityPackagePeriodEndTime = nextWeeklyRestActivity.StartTime;

            var combinedRestRecompenseFinder = new WeekRestMobilityPackageRecompenseFinder();
            // A non-null recompense means the combined fit succeeded, and the result object itself
            // is not kept.
            return combinedRestRecompenseFinder.FindRecompense(_dailyRests.Cast<BaseEvent>().ToList(), _postAlgorithmRests, firstRestTimeToRecompense, firstRestClone, secondRestTimeToRecompense, secondRestClone) != null;
        }

        /// <summary>
        /// Tries each rest on its own against copies of the rest lists; any recompense found first
        /// is added to the copy, so the second search cannot reuse that time.
        /// </summary>
        private RecompenseResult CanFitRecompenseBeforeNextRestOnSeparateRests(WeeklyRestActivity firstRest, WeeklyRestActivity secondRest, DailyRestActivity nextDailyRestActivity)
        {
            var firstRestClone = firstRest?.Clone() as WeeklyReducedRestActivity;

            var secondRestClone = secondRest?.Clone() as WeeklyReducedRestActivity;

            if (firstRest == null || secondRest == null || firstRestClone == null || secondRestClone == null)
                return RecompenseResult.NoneRestRecompensed;

            firstRestClone.IsMobilityPackageRest = true;
            secondRestClone.IsMobilityPackageRest = true;

            // Here the period ends at the start of the daily rest that covers the next weekly
            // rest.
            firstRestClone.MobilityPackagePeriodEndTime = nextDailyRestActivity.StartTime;
            secondRestClone.MobilityPackagePeriodEndTime = nextDailyRestActivity.StartTime;

            var recompensedRestsFinder = new WeekRestRecompenseFinder(_weekRestRecompenseFinderAlgo);

            var copyDailyRests = _dailyRests.Cast<BaseEvent>().ToList();
            var copyPostAlgoRests = _postAlgorithmRests.Copy();
            // In first-free-space mode the first rest is searched first; otherwise the shorter
            // rest is searched first, and the second rest on a tie.
            var recompenseRest = _recompenseWeekRestInFirstFreeSpace || firstRestClone.Duration < secondRestClone.Duration ? firstRestClone : secondRestClone;
            var checkRest = _recompenseWeekRestInFirstFreeSpace || firstRestClone.Duration < secondRestClone.Duration ? secondRestClone : firstRestClone;

            var weekRecompenseActivityRecompenseRest = recompensedRestsFinder.FindRecompense(copyDailyRests, copyPostAlgoRests, GetTimeToRecompense(recompenseRest), recompenseRest);

            if (weekRecompenseActivityRecompenseRest != null)
            {
                // Only the copy is updated, so _postAlgorithmRests is unchanged after the trial.
                copyPostAlgoRests.AddRest(weekRecompenseActivityRecompenseRest);
            }

            var weekRecompenseActivityCheckRest = recompensedRestsFinder.FindRecompense(copyDailyRests, copyPostAlgoRests, GetTimeToRecompense(checkRest), checkRest);

            // The four results name the original rests, so the result is mapped back through the
            // same choice made for recompenseRest and checkRest.
            if (weekRecompenseActivityRecompenseRest == null && weekRecompenseActivityCheckRest == null)
                return RecompenseResult.NoneRestRecompensed;

            if (weekRecompenseActivityRecompenseRest != null && weekRecompenseActivityCheckRest != null)
            {
                return RecompenseResult.BothRestsRecompensed;
            }

            // Only the rest searched first was recompensed: it is the second rest when the
            // shorter-first rule chose it, otherwise the first.
            if (weekRecompenseActivityRecompenseRest != null)
            {
                if (_recompenseWeekRestInFirstFreeSpace == false && firstRestClone.Duration >= secondRestClone.Duration)
                {
                    return RecompenseResult.SecondRestRecompensed;
                }
                else
                {
                    return RecompenseResult.FirstRestRecompensed;
                }
            }

            // Only the rest searched second was recompensed, which is the opposite rest of the one
            // chosen first.
            if (_recompenseWeekRestInFirstFreeSpace == false && firstRestClone.Duration >= secondRestClone.Duration)
            {
                return RecompenseResult.FirstRestRecompensed;
            }
            else
            {
                return RecompenseResult.SecondRestRecompensed;
            }
        }

        private void ReplaceRest(WeeklyRestActivity newRest, WeeklyRestActivity oldRest, WeekActivity weekActivity)
        {
            weekActivity.WeekRests.Remove(oldRest);
            weekActivity.WeekRests.Add(newRest);
            // Re-sorted by start so that the new rest sits in time order among the week's rests.
            weekActivity.WeekRests = weekActivity.WeekRests.OrderBy(x => x.StartTime).ToList();
        }

        /// <summary>
        /// Shrinks the wanted recompense so that the rest keeps restMinimalDuration before its end
        /// and does not start after restStartMaxDate. Example: daily end 10:00, rest end 50 h
        /// later, minimum 24 h, wanted 30 h: 30+24 exceeds 50, so 26 h; a max date 20 h after 10:00
        /// cuts this to 20 h.
        /// </summary>
        private TimeSpan GetMaxRecompenseTimeOnRest(WeeklyRestActivity restToMove, DateTime dailyRestEndTime, TimeSpan timeToRecompense, DateTime restStartMaxDate, TimeSpan restMinimalDuration)
        {
            {
                // The latest start cannot be before the daily rest end, so the last cap never goes
                // below zero by itself.
                if (restStartMaxDate < dailyRestEndTime)
                {
                    restStartMaxDate = dailyRestEndTime;
                }

                if (dailyRestEndTime + timeToRecompense + restMinimalDuration > restToMove.EndTime)
                {
                    timeToRecompense = restToMove.EndTime - dailyRestEndTime - restMinimalDuration;
                }

                if ((dailyRestEndTime + timeToRecompense) > restStartMaxDate)
                {
                    timeToRecompense = restStartMaxDate - dailyRestEndTime;
                }
            }
            // A rest too short for the minimum gives a negative value, which becomes zero.
            return timeToRecompense < TimeSpan.Zero ? TimeSpan.Zero : timeToRecompense;
        }

        /// <summary>
        /// Returns the rest that follows weekRest in start order among the rests of weeks index to
        /// index+3, or null when weekRest is absent or last.
        /// </summary>
        private WeeklyRestActivity GetNextWeekActivityAfterRest(WeeklyRestActivity weekRest, List<WeekActivity> weekActivities, int index)
        {
            var allRestsFromFourWeeks = new List<WeeklyRestActivity>();
            for (var i = index; i < index + 4; i++)
            {
                if (weekActivities.Count > i)
                {
                    allRestsFromFourWeeks.AddRange(weekActivities[i].WeekRests);
                }
            }

            // Distinct drops repeated entries before the position of weekRest is taken.
            allRestsFromFourWeeks = allRestsFromFourWeeks.OrderBy(x => x.StartTime).Distinct().ToList();
            var indexOfRest = allRestsFromFourWeeks.IndexOf(weekRest);

            if (indexOfRest == -1)
                return null;

            if (allRestsFromFourWeeks.Count > indexOfRest + 1)
                return allRestsFromFourWeeks[indexOfRest + 1];

            return null;
        }

        /// <summary>
        /// Pairs each rest with the next one in the sorted two-week list when both are reduced and
        /// foreign; a run of three such rests A, B, C gives the overlapping pairs A-B and B-C.
        /// </summary>
        private List<List<WeeklyRestActivity>> GetMobilityPackageRestsCandidates(List<WeeklyRestActivity> twoWeekRests)
        {
            var mobilityPackageRestCandidates = new List<List<WeeklyRestActivity>>();

            for (var j = 0; j < twoWeekRests.Count - 1; j++)
            {
                if (twoWeekRests[j].EventType == EventType.WeeklyReducedRestActivity && twoWeekRests[j + 1].EventType == EventType.WeeklyReducedRestActivity
                    && IsForeignRest(twoWeekRests[j]) && IsForeignRest(twoWeekRests[j + 1]))
                {
                    mobilityPackageRestCandidates.Add(new List<WeeklyRestActivity>() { twoWeekRests[j], twoWeekRests[j + 1] });
                }
            }

            return mobilityPackageRestCandidates;
        }

        /// <summary>
        /// Linear search from startIndex; returns null when no week at or after it holds the rest.
        /// </summary>
        private WeekActivity GetWeekActivityContainingRest(List<WeekActivity> weekActivities, WeeklyRestActivity restToCheck, int startIndex)
        {
            for (var i = startIndex; i < weekActivities.Count; i++)
            {
                if (weekActivities[i].WeekRests.Contains(restToCheck))
                    return weekActivities[i];
            }
            return null;
        }

        /// <summary>
        /// Outcome of the separate recompense search, naming the rests in their time order as first
        /// and second.
        /// </summary>
        private enum RecompenseResult
        {
            NoneRestRecompensed,
            FirstRestRecompensed,
            SecondRestRecompensed,
            BothRestsRecompensed
        }
    }
}
