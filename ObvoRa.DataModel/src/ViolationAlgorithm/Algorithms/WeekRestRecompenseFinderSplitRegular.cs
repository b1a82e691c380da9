/*
 * Looks for a place to compensate a reduced weekly rest by cutting into a regular weekly rest that
 * borders a rest-free gap in a candidate period. FindRecompense tries rests whose exact type is
 * WeeklyRegularRestActivity first, then WeeklyPartialRegularRestActivity, and returns the first
 * hit. For each gap long enough, the adjacent rests are wrapped in RegularRestToSplit, given the
 * other rests in their span, then split or expanded; the freed span must hold the compensation and
 * end by the deadline. On success WeeklyRestReplacement records which rest to swap for the split
 * result.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Extensions;

using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRecompenseFinderSplitRegular : WeekRestRecompenseFinderRegular
    {
        /// <summary>
        /// Shared helper for the deadline, the candidate-to-rest assignment and building the
        /// compensation itself.
        /// </summary>
        private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
        /// <summary>
        /// True tries gaps earliest first, so compensation lands in the first usable space; false
        /// tries the longest gap first.
        /// </summary>
        private readonly bool _recompenseWeekRestInFirstFreeSpace;

        public WeekRestRecompenseFinderSplitRegular(WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo, bool recompenseWeekRestInFirstFreeSpace):base()
        {
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
            _recompenseWeekRestInFirstFreeSpace = recompenseWeekRestInFirstFreeSpace;
        }

        public WeekRecompenseActivity FindRecompense(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRest)
        {
            // Cleared up front so a call that finds nothing leaves no replacement from an earlier
            // call.
            WeeklyRestReplacement = null;
            DateTime maximumEndTimeToAccomplishRecompensate = _weekRestRecompenseFinderAlgo.GetMaximumEndTimeToAccomplishRecompensate(weeklyReducedRest);

            List<WeekRestRecompenseFinder.RecompenseCandidateRests> candidatesWithRestsAsigned = _weekRestRecompenseFinderAlgo.GetAlgorithmRestsAssociatedWithRecompensateCandidate(goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRest);

            // Full regular rests are tried before partial ones; the second pass runs only when the
            // first returns null.
            WeekRecompenseActivity recompense = FindRecompenseSplitingRest<WeeklyRegularRestActivity>(candidatesWithRestsAsigned, maximumEndTimeToAccomplishRecompensate, recompenseSize, weeklyReducedRest);
            if (recompense != null)
                return recompense;

            recompense = FindRecompenseSplitingRest<WeeklyPartialRegularRestActivity>(candidatesWithRestsAsigned, maximumEndTimeToAccomplishRecompensate, recompenseSize, weeklyReducedRest);
            if (recompense != null)
                return recompense;
            
            return null;
        }

        private WeekRecompenseActivity FindRecompenseSplitingRest<T>(List<WeekRestRecompenseFinder.RecompenseCandidateRests> restsDuringRecompenseCandidates, DateTime maximumEndTimeToAccomplishRecompensate, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRest) where T : WeeklyRegularRestActivity
        {
            List<RestFreePeriodOfTimeInCandidate> candidtatesWithRest = GetCandidatesContainingRest<T>(restsDuringRecompenseCandidates);

            foreach (var candidtateWithFreeSpaceOutsideWeekRest in _recompenseWeekRestInFirstFreeSpace ? candidtatesWithRest.OrderBy(x => x.RestFreePeriod.StartTime).ToList() : candidtatesWithRest.OrderByDescending(i => i.RestFreePeriod.Duration).ToList())
            {
                // A gap shorter than the compensation cannot host it, so the rests around it are
                // left alone.
                if (candidtateWithFreeSpaceOutsideWeekRest.RestFreePeriod.Duration < recompenseSize)
                    continue;
                
                List<RegularRestToSplit> restToSplit = GetRegularRestsToSplit<T>(candidtateWithFreeSpaceOutsideWeekRest);
                if (restToSplit.Any() == false)
                    continue;

                foreach (var rest in restToSplit)
                {
                    WeeklyRestSplitResult split = rest.SplitMe(recompenseSize);
                    PeriodOfTime remainderDistance = split.SplitDistance;
                    WeeklyPartialRegularRestActivity newSplitedRest = split.SplitedRest;
                    // SplitDistance is the span the split frees; if it is shorter than
                    // recompenseSize this rest is skipped and the next adjacent rest is tried.
                    if (remainderDistance.Duration < recompenseSize)
                        continue;

                    WeekRecompenseActivity recompense = _weekRestRecompenseFinderAlgo.CreateRecompense(remainderDistance, recompenseSize, weeklyReducedRest, maximumEndTimeToAccomplishRecompensate);
                    // A compensation ending after the deadline is rejected, moving on to the other
                    // side of the gap or the next gap.
                    if (recompense.RecompenseEndTime > maximumEndTimeToAccomplishRecompensate)
                        continue;

                    // Pairs the original rest with the split result so the caller can swap them;
                    // within this method it is set only when a compensation is returned.
                    WeeklyRestReplacement = new WeeklyRestReplace
                    {
                        ToReplaceWeeklyRest = rest.Rest as WeeklyRegularRestActivity,
                        ReplaceWithWeeklyRest = newSplitedRest,
                    };
                    return recompense;
                }

            }
            return null;
        }

        private List<RegularRestToSplit> GetRegularRestsToSplit<T>(RestFreePeriodOfTimeInCandidate candidateWithRegularRest) where T : WeeklyRegularRestActivity
        {
            // Exact type match, not is-a, so the regular pass ignores partial rests, which derive
            // from WeeklyRegularRestActivity, and the two passes stay disjoint.
            var regularRests = candidateWithRegularRest.Candidate.CorrespodingRests.Rests.Where(i => i.GetType() == typeof(T)).Cast<T>().ToList();
            var toSplit = GetRestsAdjacentToPeriod<T>(candidateWithRegularRest.RestFreePeriod, regularRests);
            foreach (var rest in toSplit)
            {
                // Gathers the candidate's other rests within this weekly rest's start and end,
                // minus the rest itself; SplitMeAtEnd reads this list, so it must be filled before
                // SplitMe runs.
                rest.RestsInSamePeriodThatWeekRest = candidateWithRegularRest.Candidate.CorrespodingRests.GesRestsInPeriod(rest.Rest.StartTime, rest.Rest.EndTime);
                if(rest.Rest != null)
                    rest.RestsInSamePeriodThatWeekRest.RemoveAll(x => x == rest.Rest);
            }

            return toSplit;
        }

        private List<RegularRestToSplit> GetRestsAdjacentToPeriod<T>(PeriodOfTime period, List<T> regularRests) where T : WeeklyRegularRestActivity
        {
            List<RegularRestToSplit> toSplit = new List<RegularRestToSplit>();

            // Adjacency needs exact time equality: a rest ending at the gap start (by
            // RealRestEndTime) or starting at its end.
            var splitAtEnd = regularRests.FirstOrDefault(i => i.StartTime == period.EndTime);
            var splitAtStart = regularRests.FirstOrDefault(i => i.RealRestEndTime == period.StartTime);
            if (splitAtStart != null)
                toSplit.Add(new RegularRestToSplit { Rest = splitAtStart, SplitAt = RegularRestToSplit.SplitSide.SplitAtRestEnd });
            if (splitAtEnd != null)
                toSplit.Add(new RegularRestToSplit { Rest = splitAtEnd, SplitAt = RegularRestToSplit.SplitSide.SplitAtRestStart });
            return toSplit;
        }

        /// <summary>
        /// Pairs an adjacent weekly rest with the side that faces the gap and the other rests
        /// inside it.
        /// </summary>
        private class RegularRestToSplit
        {
            public enum SplitSide
            {
                SplitAtRestStart,
                SplitAtRestEnd
            };
            public SplitSide SplitAt { get; set; }
            public WeeklyRegularRestActivity Rest { get; set; }
            public List<RestEvent> RestsInSamePeriodThatWeekRest { get; set; }

            public WeeklyRestSplitResult SplitMe(TimeSpan splitDistance)
            {
                if (SplitAt == SplitSide.SplitAtRestStart)
                    return SplitMeAtStart(splitDistance);
                
                return SplitMeAtEnd(splitDistance);
            }

            private WeeklyRestSplitResult SplitMeAtStart(TimeSpan splitDistance)
            {
                // A rest that is already partial is expanded at its start instead of being split
                // again.
                if (Rest is WeeklyPartialRegularRestActivity)
                    return (Rest as WeeklyPartialRegularRestActivity).ExpandMeAtStart(splitDistance);

                return Rest.SplitMeAtStart(splitDistance);
            }

            private WeeklyRestSplitResult SplitMeAtEnd(TimeSpan splitDistance)
            {
                if (Rest is WeeklyPartialRegularRestActivity)
                    return (Rest as WeeklyPartialRegularRestActivity).ExpandMeAtEnd(splitDistance, true);

                DateTime splitedRestEndTime = Rest.RealRestEndTime + splitDistance;
                var restsToConsider = RestsInSamePeriodThatWeekRest.Any() ? RestsInSamePeriodThatWeekRest.Where(x => x.StartTime < splitedRestEndTime).ToList() : null;
                // The new rest start is the latest real end among inner rests that begin before
                // the split point, or null if none. E.g. real end 10:00 and a 9h split gives
                // 19:00; inner rests ending 12:00 and 15:00 that start earlier give 15:00.
                DateTime? newRestStartTime = restsToConsider == null || restsToConsider.Any() == false ? (DateTime?)null : restsToConsider.Max(i => i.RealRestEndTime);
                return Rest.SplitMeAtEnd(splitDistance, newRestStartTime, true);
            }
        }
    }
}
