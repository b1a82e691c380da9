/*
 * Searches for a slot to make up for a reduced weekly rest by turning one regular daily rest
 * inside a candidate period into a reduced or split rest. The change is accepted only when the
 * daily-rest violation algorithm scores it no worse than skipping the make-up time. FindRecompense
 * walks the candidates supplied by the weekly-rest finder, drops those whose longest rest-free gap
 * is too short, and calls TryGetPeriodOfTimeAfterDailyRestSwitch. That method reruns the violation
 * algorithm on the daily rests between the surrounding weekly rests, once before and once after
 * the swap. A successful search returns the make-up activity and leaves the matching rest swap in
 * DailyRestReplace for the caller to apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Containers;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRecompenseFinderModyfiRegularDailyRest
    {
        /// <summary>
        /// Scores a list of daily rests for violations, once before and once after the swap.
        /// </summary>
        private readonly DailyRestViolationAlgo _dailyRestViolationAlgo;
        /// <summary>
        /// Supplies the candidates and the deadline, and builds the make-up activity itself.
        /// </summary>
        private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
        /// <summary>
        /// Passed to every penalty calculation so the before, after and no-make-up penalties are
        /// all summed the same way.
        /// </summary>
        private readonly bool _combinePenalties;
        /// <summary>
        /// Split regular rests that GetRestToReplace may use in place of a plain reduced rest; the
        /// flag a swap sets lands on the instance held in this list.
        /// </summary>
        private readonly List<DailyPartialRegularRestActivity> _allPartialRegularRests;

        public WeekRecompenseFinderModyfiRegularDailyRest(DailyRestViolationAlgo dailyRestViolationAlgo, WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo, List<DailyPartialRegularRestActivity> allPartialRegularRests, bool combinePenalties)
        {
            _dailyRestViolationAlgo = dailyRestViolationAlgo;
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
            _combinePenalties = combinePenalties;
            _allPartialRegularRests = allPartialRegularRests;
        }

        /// <summary>
        /// Set only when FindRecompense returns an activity; a call that returns null leaves the
        /// value from an earlier call in place.
        /// </summary>
        public DailyRestReplace DailyRestReplace { get; set; }

        /// <summary>
        /// Returns the first candidate whose swapped rests leave a large enough gap and whose
        /// make-up ends by the deadline, or null if none does. driverActivities is not read here.
        /// </summary>
        public WeekRecompenseActivity FindRecompense(List<DriverActivity> driverActivities, List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRest, bool dontAllowViolationChange)
        {
            var maximalAllowableRestEnd = _weekRestRecompenseFinderAlgo.GetMaximumEndTimeToAccomplishRecompensate(weeklyReducedRest);
            foreach (var candidate in _weekRestRecompenseFinderAlgo.GetAlgorithmRestsAssociatedWithRecompensateCandidate(goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRest))
            {
                var baseEvent = candidate.RecompenseCandidate;
                var restsDuringCandidate = candidate.CorrespodingRests;
                // A cheap prefilter: the longest rest-free gap must be within two hours of the
                // needed size. For example, an 8 h make-up needs a gap of at least 6 h before the
                // costlier swap is tried; the exact size check comes after the swap.
                if (baseEvent == null || restsDuringCandidate == null || GetMaxPeriodOfTimeForRecompense(baseEvent, restsDuringCandidate) < recompenseSize - new TimeSpan(2, 0, 0)) continue;

                // The swap changes the candidate's rest list in place, even when the candidate is
                // skipped further down.
                var result = TryGetPeriodOfTimeAfterDailyRestSwitch(postAlgorithmRests, candidate, recompenseSize, dontAllowViolationChange);
                var periodOfTimeForRecompense = result.PeriodOfTime;
                if (periodOfTimeForRecompense == null)
                {
                    continue;
                }

                var nRecompenseActivity = _weekRestRecompenseFinderAlgo.CreateRecompense(periodOfTimeForRecompense, recompenseSize, weeklyReducedRest, maximalAllowableRestEnd);

                // A make-up built from a valid gap may still end past the deadline set by the
                // weekly rest; such candidates are skipped rather than trimmed.
                if (nRecompenseActivity.RecompenseEndTime > maximalAllowableRestEnd) continue;

                DailyRestReplace = result.DailyRestReplace;

                return nRecompenseActivity;
            }
            return null;
        }

        /// <summary>
        /// With rests, returns the first rest-free gap inside the candidate that is at least
        /// recompenseSize long, in the order GetRestFreePeriodOfTimeBetween gives. Without rests,
        /// returns the candidate span minus a leading reduced daily rest, if enough time is
        /// available.
        /// </summary>
        private PeriodOfTime GetPeriodOfTimeForRecompense(BaseEvent recompenseCandidate, RestsActivity correspondingRests, TimeSpan recompenseSize)
        {
            if (correspondingRests == null)
            {
                if (_weekRestRecompenseFinderAlgo.GetTimeAvailableForRecompense(recompenseCandidate) >= recompenseSize)
                {
                    // Leaves room for a reduced daily rest at the start of the candidate before
                    // the make-up begins.
                    var startTime = recompenseCandidate.StartTime + DailyReducedRestActivity.DailyReducedRestTime;
                    var endTime = recompenseCandidate.EndTime;
                    return new PeriodOfTime
                    {
                        StartTime = startTime,
                        EndTime = endTime
                    };
                }

                return null;
            }

            var periodsOfTime = correspondingRests.GetRestFreePeriodOfTimeBetween(recompenseCandidate.StartTime, recompenseCandidate.EndTime);

            foreach (var periodOfTime in periodsOfTime)
            {
                if (periodOfTime.Duration >= recompenseSize)
                {
                    return periodOfTime;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the longest rest-free gap inside the candidate, or zero when there are no rests
        /// or no gaps; for example, gaps of 3 h and 7 h give 7 h.
        /// </summary>
        private TimeSpan GetMaxPeriodOfTimeForRecompense(BaseEvent recompenseCandidate, RestsActivity correspondingRests)
        {
            if (correspondingRests == null)
            {
                return TimeSpan.Zero;
            }

            var periodsOfTime = correspondingRests.GetRestFreePeriodOfTimeBetween(recompenseCandidate.StartTime, recompenseCandidate.EndTime);
            var maxPeriod = periodsOfTime.OrderByDescending(x => x.Duration).FirstOrDefault();

            if (maxPeriod == null)
            {
                return TimeSpan.Zero;
            }

            return maxPeriod.Duration;
        }


        /// <summary>
        /// Returns an empty result (PeriodOfTime null) when no swap is possible or the swap scores
        /// worse. Otherwise returns the gap found after the swap plus a record of what changed.
        /// </summary>
        private WeekRestRecompenseFinder.PeriodOfTimeForRecompense TryGetPeriodOfTimeAfterDailyRestSwitch(AlgorithmRests postAlgorithmRests, WeekRestRecompenseFinder.RecompenseCandidateRests restsDuringCandidate, TimeSpan recompenseSize, bool dontAllowViolationChange)
        {
            var recompenseCandidate = restsDuringCandidate.RecompenseCandidate;
            var restsActivity = restsDuringCandidate.CorrespodingRests;
            // Only the first regular daily rest in the candidate is tried.
            var regularRest = restsActivity.Rests.FirstOrDefault(x => x is DailyRegularRestActivity) as DailyRegularRestActivity;

            if (regularRest == null)
            {
                return new WeekRestRecompenseFinder.PeriodOfTimeForRecompense();
            }

            var prevWeekRestActivity = postAlgorithmRests.GetWeekRestBeforeDate(regularRest.StartTime);
            var nextWeekRestActivity = postAlgorithmRests.GetWeekRestAfterDate(regularRest.EndTime);
            // Scores the whole stretch between the surrounding weekly rests, open-ended where one
            // is missing, because reshaping one daily rest can shift violations on other days of
            // that stretch. Only subclasses of DailyRestActivity are taken.
            var odometersRests = postAlgorithmRests.GetRestsOccuredInPeriod(prevWeekRestActivity?.EndTime ?? DateTime.MinValue, nextWeekRestActivity?.EndTime ?? DateTime.MaxValue).Where(x => x.GetType().IsSubclassOf(typeof(DailyRestActivity))).Distinct().ToList();
            // Gives the baseline violations for the unchanged stretch.
            var preAlgoViolationResult = _dailyRestViolationAlgo.AlgorithmCore.TryViolations(odometersRests, prevWeekRestActivity?.RestActivityEndTime, nextWeekRestActivity?.RestActivityEndTime);


            // Matched by exact start and end because the gathered rests are separate objects from
            // the candidate's.
            var regularRestInner = odometersRests.FirstOrDefault(x => x is DailyRegularRestActivity && x.StartTime == regularRest.StartTime && x.EndTime == regularRest.EndTime);
            if (regularRestInner == null)
            {
                return new WeekRestRecompenseFinder.PeriodOfTimeForRecompense();
            }

            var restToReplace = GetRestToReplace(regularRestInner, postAlgorithmRests);
            {
                // Marks the substitute as a forced reduction; for a partial rest taken from the
                // shared list, the flag stays on that object.
                restToReplace.IsForcedReducedRest = true;
            }

            odometersRests.Remove(regularRestInner);
            odometersRests.Add(restToReplace);

            // Re-sorted because the substitute was appended at the end and the algorithm is given
            // the list in time order.
            odometersRests = odometersRests.OrderBy(x => x.StartTime).ToList();
            var postAlgoViolationResult = _dailyRestViolationAlgo.AlgorithmCore.TryViolations(odometersRests, prevWeekRestActivity?.RestActivityEndTime, nextWeekRestActivity?.RestActivityEndTime);


            // With dontAllowViolationChange set, any change in total penalty, up or down, rejects
            // the swap.
            if (dontAllowViolationChange && preAlgoViolationResult.Violations.ToList().CalculatePenaltyForViolations(_combinePenalties) != postAlgoViolationResult.Violations.ToList().CalculatePenaltyForViolations(_combinePenalties))
            {
                return new WeekRestRecompenseFinder.PeriodOfTimeForRecompense();

            }
            
            //only bettered algo versions allowed
            if (preAlgoViolationResult.Violations.ToList().CalculatePenaltyForViolations(_combinePenalties) + CalculateNoWeekRecompenseViolation(recompenseSize) < postAlgoViolationResult.Violations.ToList().CalculatePenaltyForViolations(_combinePenalties))
            {
                // Example: with a before penalty of 100 and a no-make-up penalty of 50, an after
                // penalty of 160 exceeds 150 and lands here, while 140 passes.
                return new WeekRestRecompenseFinder.PeriodOfTimeForRecompense();
            }

            // Picks the rest produced by the rerun whose end falls inside the original regular
            // rest, that is, the rest now standing where the regular one was.
            var postAlgoOdometerRest = postAlgoViolationResult.AlgorithmEvents.FirstOrDefault(x =>
                x.EndTime >= regularRest.StartTime && x.EndTime <= regularRest.EndTime && x is DailyRestActivity) as DailyRestActivity;

            if (postAlgoOdometerRest == null)
            {
                return new WeekRestRecompenseFinder.PeriodOfTimeForRecompense();
            }


            // Only events ending at or after the original rest's start are swapped out and in,
            // while every violation from the stretch is replaced.
            var dailyRestReplace = new DailyRestReplace
            {
                ToReplaceDailyRest = regularRest,
                ReplaceWithDailyRest = postAlgoOdometerRest,
                DailyRestsToRemove = preAlgoViolationResult.AlgorithmEvents.Where(x=>x.EndTime >= regularRest.StartTime).ToList(),
                DailyRestsToAdd = postAlgoViolationResult.AlgorithmEvents.Where(x => x.EndTime >= regularRest.StartTime).ToList(),
                ViolationsToRemove = preAlgoViolationResult.Violations.ToList(),
                ViolationsToAdd = postAlgoViolationResult.Violations.ToList()
            };
            
            // Swapped into the candidate's own list so the gap search below sees the shorter rest.
            restsActivity.Rests.Remove(regularRest);
            restsActivity.Rests.Add(postAlgoOdometerRest);
            
            var periodOfTime = GetPeriodOfTimeForRecompense(recompenseCandidate, restsActivity, recompenseSize);

            return new WeekRestRecompenseFinder.PeriodOfTimeForRecompense
            {
                PeriodOfTime = periodOfTime,
                DailyRestReplace = dailyRestReplace
            };

        }

        /// <summary>
        /// Prefers a split regular rest whose second part starts where the source rest starts, but
        /// only when no recorded rest falls between its start and the end of its first part.
        /// Otherwise builds a reduced rest with the source's span.
        /// </summary>
        private DailyRestActivity GetRestToReplace(RestEvent sourceRest, AlgorithmRests postAlgorithmRests)
        {
            var matchingPartialRest = _allPartialRegularRests.FirstOrDefault(x => x.SecondPartRestStartTime == sourceRest.StartTime);

            if (matchingPartialRest != null)
            {
                var restsOccuredInPeriod = postAlgorithmRests.GetRestsOccuredInPeriod(matchingPartialRest.StartTime, matchingPartialRest.FirstPartRestEndTime);

                if (!restsOccuredInPeriod.Any())
                {
                    return matchingPartialRest;
                }
            }

            return new DailyReducedRestActivity
            {
                StartTime = sourceRest.StartTime,
                EndTime = sourceRest.EndTime

            };

        }

        /// <summary>
        /// Gives the penalty for not making up recompenseSize at all, which sets how much the swap
        /// may raise the total penalty.
        /// </summary>
        private decimal CalculateNoWeekRecompenseViolation(TimeSpan recompenseSize)
        {
            var noWeekRecomense = new NoWeekRestRecompenseViolation { ViolationSize = recompenseSize };

            return new List<IDriverViolation> { noWeekRecomense }.CalculatePenaltyForViolations(_combinePenalties);
        }

        public class RecompenseCandidateRests
        {
            public BaseEvent RecompenseCandidate { get; set; }

            public RestsActivity CorrespodingRests { get; set; }
        }

        public class RecompenseProposition
        {
            public WeekRecompenseActivity Recompense { get; set; }

            public DailyRestReplace DailyRestReplace { get; set; }
        }

        public class PeriodOfTimeForRecompense
        {
            public PeriodOfTime PeriodOfTime { get; set; }

            public DailyRestReplace DailyRestReplace { get; set; }
        }

    }
}
