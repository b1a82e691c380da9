/*
 * Chooses where the shortfall of a reduced weekly rest is made up. FindRecompense asks the
 * injected algorithm object for a deadline and for candidate events, each paired with the rests
 * associated with it. It turns each pair into free periods at least as long as the shortfall, has
 * the algorithm build a recompense for each period, and keeps those that end by the deadline. Of
 * those, it returns the shortest, breaking ties by the latest start. It returns null when the
 * shortfall is zero or no proposition qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRecompenseFinder
    {
        private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
        public WeekRestRecompenseFinder(WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo)
        {
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
        }

        /// <summary>
        /// Pairs a candidate event with its associated rests; CorrespodingRests may be null, and
        /// then the candidate event itself is treated as the free period.
        /// </summary>
        public class RecompenseCandidateRests
        {
            public BaseEvent RecompenseCandidate { set; get; }

            public RestsActivity CorrespodingRests { set; get; }
        }

        public virtual WeekRecompenseActivity FindRecompense(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRest)
        {
            // A zero shortfall needs no compensation, so the method returns before calling the
            // algorithm object at all.
            if (recompenseSize == TimeSpan.Zero)
            {
                return null;
            }

            var recompensePropositions = new List<WeekRecompenseActivity>();
            // The deadline is computed once from the reduced rest and applied to every candidate
            // and period below.
            var maximumEndTimeToAccomplishRecompensate = _weekRestRecompenseFinderAlgo.GetMaximumEndTimeToAccomplishRecompensate(weeklyReducedRest);
            var recompenseCandidatesAndCorrespodingRests = _weekRestRecompenseFinderAlgo.GetAlgorithmRestsAssociatedWithRecompensateCandidate(goodCandidatesForRecompensate,
                                                                                                                                                postAlgorithmRests,
                                                                                                                                                recompenseSize, weeklyReducedRest);
            foreach (var recompenseCandidatesAndCorrespodingRest in recompenseCandidatesAndCorrespodingRests)
            {
                var recompenseCandidate = recompenseCandidatesAndCorrespodingRest.RecompenseCandidate;
                var correspondingRests = recompenseCandidatesAndCorrespodingRest.CorrespodingRests;
                var periodsOfTimeForRecompenses = GetPeriodOfTimeForRecompense(recompenseCandidate, correspondingRests,
                                                                               recompenseSize);

                if (periodsOfTimeForRecompenses.Any())
                {
                    foreach (var periodOfTimeForRecompense in periodsOfTimeForRecompenses)
                    {
                        var recompense = _weekRestRecompenseFinderAlgo.CreateRecompense(periodOfTimeForRecompense,
                                                           recompenseSize, weeklyReducedRest, maximumEndTimeToAccomplishRecompensate);
                        // CreateRecompense is given the deadline, but its result is still checked
                        // here; a proposition ending after the deadline is dropped, not clipped.
                        if (recompense.RecompenseEndTime <= maximumEndTimeToAccomplishRecompensate)
                        {
                            recompensePropositions.Add(recompense);
                        }
                    }
                }
            }
            if (recompensePropositions.Any())
            {
                // Only reached with a non-empty list, which GetBestMatchedRecompense needs because
                // it calls First.
                return GetBestMatchedRecompense(recompensePropositions);
            }
            return null;
        }

        /// <summary>
        /// Returns at most one period when there are no associated rests, otherwise every gap
        /// between the rests inside the candidate's span that is long enough; an empty list means
        /// the candidate cannot hold the recompense.
        /// </summary>
        private List<PeriodOfTime> GetPeriodOfTimeForRecompense(BaseEvent recompenseCandidate,
            RestsActivity correspondingRests,
            TimeSpan recompenseSize)
        {
            if (correspondingRests == null)
            {
                var availableTimeToRecompensate = _weekRestRecompenseFinderAlgo.GetTimeAvailableForRecompense(recompenseCandidate);

                // The decision uses the algorithm's available-time figure for the candidate, not
                // the length of the period built below.
                if (availableTimeToRecompensate >= recompenseSize)
                {
                    // The period skips the first DailyReducedRestTime of the candidate and runs to
                    // the candidate's end.
                    var startTime = recompenseCandidate.StartTime + DailyReducedRestActivity.DailyReducedRestTime;
                    var endTime = recompenseCandidate.EndTime;

                    return new List<PeriodOfTime>()
                    {
                        new PeriodOfTime()
                        {
                            StartTime = startTime, 
                            EndTime = endTime
                        }
                    };
                }

                return new List<PeriodOfTime>();
            }

            // With a shortfall of 3 h, gaps of 2 h and 4 h inside the candidate yield only the 4 h
            // gap.
            return correspondingRests.GetRestFreePeriodOfTimeBetween(recompenseCandidate.StartTime, recompenseCandidate.EndTime).Where(x => x.Duration >= recompenseSize).ToList();
        }

        public class RecompenseProposition
        {
            public WeekRecompenseActivity Recompense { set; get; }

            public DailyRestReplace DailyRestReplace { set; get; }
        }

        /// <summary>
        /// Example: propositions of 3 h starting 10:00, 3 h starting 14:00 and 5 h give the 3 h one
        /// starting at 14:00.
        /// </summary>
        protected virtual WeekRecompenseActivity GetBestMatchedRecompense(IEnumerable<WeekRecompenseActivity> recompensePropositions)
        {

            //the reducution process will be done with only one recompense at a time.
            return recompensePropositions.OrderBy(i => i.Duration.Ticks).ThenByDescending(i => i.StartTime).ToList().First();
        }

        public class PeriodOfTimeForRecompense
        {
            public PeriodOfTime PeriodOfTime { set; get; }

            public DailyRestReplace DailyRestReplace { set; get; }
        }
    }
}
