/*
 * Searches for a pair of time slots in which two reduced weekly rests can be made up, one after
 * the other, before a deadline derived from the second rest. FindRecompense gets candidate events
 * with their related rests from a WeekRestNearestRecompenseFinderAlgo. From each candidate it cuts
 * free periods long enough for both recompenses together, places the first recompense and then the
 * second right after it, and keeps each pair that ends by the deadline. GetBestMatchedRecompense
 * picks one of the kept pairs, or null is returned if none fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestMobilityPackageRecompenseFinder
    {
        /// <summary>
        /// Links a candidate event to the rests found within it; CorrespodingRests is null when
        /// there are none.
        /// </summary>
        public class RecompenseCandidateRests
        {
            public BaseEvent RecompenseCandidate { get; set; }
            public RestsActivity CorrespodingRests { get; set; }
        }

        public class RecompenseProposition
        {
            public WeekRecompenseActivity FirstRecompense { get; set; }
            public WeekRecompenseActivity SecondRecompense { get; set; }
        }

        public class PeriodOfTimeForRecompense
        {
            public PeriodOfTime PeriodOfTime { get; set; }

            public DailyRestReplace DailyRestReplace { get; set; }
        }

        /// <summary>
        /// Created as WeekRestNearestRecompenseFinderAlgo, so its CreateRecompense places each
        /// recompense at the start of the given period.
        /// </summary>
        readonly WeekRestNearestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;

        public WeekRestMobilityPackageRecompenseFinder()
        {
            _weekRestRecompenseFinderAlgo = new WeekRestNearestRecompenseFinderAlgo();
        }

        public virtual RecompenseProposition FindRecompense(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan firstRestRecompenseSize, WeeklyReducedRestActivity firstRest, TimeSpan secondRestRecompenseSize, WeeklyReducedRestActivity secondRest)
        {
            var recompensePropostionCandidates = new List<RecompenseProposition>();
            var maximumEndTimeToAccomplishRecompensate = _weekRestRecompenseFinderAlgo.GetMaximumEndTimeToAccomplishRecompensate(secondRest);
            // Candidates are filtered by the combined size of both recompenses, since both have to
            // fit in the same free period.
            var candidatesWithAssociatedRests =
                _weekRestRecompenseFinderAlgo.GetAlgorithmRestsAssociatedWithRecompensateCandidate(goodCandidatesForRecompensate, postAlgorithmRests, (firstRestRecompenseSize + secondRestRecompenseSize), secondRest);
            foreach (var recompenseCandidateRest in candidatesWithAssociatedRests)
            {
                BaseEvent recompenseCandidate = recompenseCandidateRest.RecompenseCandidate;
                RestsActivity correspondingRests = recompenseCandidateRest.CorrespodingRests;


                // Each period returned is at least firstRestRecompenseSize plus
                // secondRestRecompenseSize long.
                var periodOfTimeForRecompense = GetPeriodOfTimeForRecompense(recompenseCandidate, correspondingRests, (firstRestRecompenseSize + secondRestRecompenseSize));
                if (periodOfTimeForRecompense.Any())
                {
                    foreach (var periodOfTime in periodOfTimeForRecompense)
                    {
                        var recompense = _weekRestRecompenseFinderAlgo.CreateRecompense(periodOfTime, firstRestRecompenseSize, firstRest,
                            maximumEndTimeToAccomplishRecompensate);

                        // If the first recompense already ends after the deadline, the second one
                        // is not tried for this period.
                        if (recompense.RecompenseEndTime <= maximumEndTimeToAccomplishRecompensate)
                        {
                            // Moves the start of this PeriodOfTime itself, so the second
                            // recompense begins where the first ends. For example, a period of
                            // 10:00–20:00 with sizes of 3h and 2h gives 10:00–13:00 and
                            // 13:00–15:00.
                            periodOfTime.StartTime = recompense.RecompenseEndTime;

                            var recompenseSecond = _weekRestRecompenseFinderAlgo.CreateRecompense(
                                periodOfTime, 
                                secondRestRecompenseSize,
                                secondRest,
                                maximumEndTimeToAccomplishRecompensate);

                            // Both recompenses must end by the deadline for the pair to be kept.
                            if (recompenseSecond.RecompenseEndTime <= maximumEndTimeToAccomplishRecompensate)
                            {
                                recompensePropostionCandidates.Add(new RecompenseProposition { FirstRecompense = recompense, SecondRecompense = recompenseSecond });
                            }
                        }
                    }
                }
            }

            return recompensePropostionCandidates.Any() ? GetBestMatchedRecompense(recompensePropostionCandidates) : null;
        }

        private List<PeriodOfTime> GetPeriodOfTimeForRecompense(BaseEvent recompenseCandidate, RestsActivity correspondingRests, TimeSpan recompenseSize)
        {
            // With no related rests the whole candidate is treated as free, but its first
            // DailyReducedRestTime is left for a reduced daily rest before the recompense may
            // start.
            if (correspondingRests == null)
            {
                var timeAvailable = _weekRestRecompenseFinderAlgo.GetTimeAvailableForRecompense(recompenseCandidate);
                if (timeAvailable >= recompenseSize)
                {
                    var postRestStartTime = recompenseCandidate.StartTime + DailyReducedRestActivity.DailyReducedRestTime;
                    var postRestEndTime = recompenseCandidate.EndTime;

                    return new List<PeriodOfTime> { new PeriodOfTime { StartTime = postRestStartTime, EndTime = postRestEndTime } };
                }

                return new List<PeriodOfTime>();
            }

            // Splits the candidate around its rests and keeps only gaps long enough for the whole
            // recompense.
            return correspondingRests.GetRestFreePeriodOfTimeBetween(recompenseCandidate.StartTime, recompenseCandidate.EndTime).Where(x => x.Duration >= recompenseSize).ToList();
        }

        private RecompenseProposition GetBestMatchedRecompense(IEnumerable<RecompenseProposition> recompensePropositions)
        {
            // Prefers the shortest first recompense, then the latest-starting one. First is
            // reached only with a non-empty list, since FindRecompense checks Any before calling.
            return recompensePropositions.OrderBy(i => i.FirstRecompense.Duration.Ticks).ThenByDescending(i => i.FirstRecompense.StartTime).ToList().First();
        }
    }
}
