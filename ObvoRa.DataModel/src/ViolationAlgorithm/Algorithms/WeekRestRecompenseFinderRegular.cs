/*
 * Finds, within each recompense candidate, the rest-free periods that directly border a weekly
 * rest of a given exact type, and pairs each such period with its candidate. Derived finders use
 * the result as places where cutting the bordering rest can lengthen free time, and they record
 * the cut in WeeklyRestReplacement.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using static ObvoRa.DataModel.ViolationAlgorithm.Algorithms.WeekRestRecompenseFinder;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRecompenseFinderRegular
    {
        /// <summary>
        /// Set by derived finders when a recompense is found by cutting a rest.
        /// </summary>
        public WeeklyRestReplace WeeklyRestReplacement { get; protected set; }

        /// <summary>
        /// A candidate with no rest of exactly type T is skipped; one candidate can yield several
        /// entries, one for each bordering free period.
        /// </summary>
        public List<RestFreePeriodOfTimeInCandidate> GetCandidatesContainingRest<T>(List<RecompenseCandidateRests> candidates) where T : WeeklyRegularRestActivity
        {
            var result = new List<RestFreePeriodOfTimeInCandidate>();

            foreach (var candidateWithRests in candidates)
            {
                var correspondingCandidate = candidateWithRests.RecompenseCandidate; 

                var correspondingRests = candidateWithRests.CorrespodingRests;

                var correspondingRestOfCandidate = correspondingRests.Rests.Where(i => i.GetType() == typeof (T)).Cast<T>().ToList();
                if (correspondingRestOfCandidate.Any())
                {
                    // Free periods are taken only between the candidate's start and end.
                    var restFreePeriods = correspondingRests.GetRestFreePeriodOfTimeBetween(correspondingCandidate.StartTime, correspondingCandidate.EndTime);

                    foreach (var restFreePeriod in GetPeriodsAdjacentToRests(restFreePeriods, correspondingRestOfCandidate))
                    {
                        result.Add(new RestFreePeriodOfTimeInCandidate {RestFreePeriod = restFreePeriod, Candidate = candidateWithRests});
                    }
                }
            }

            return result;
        }

        private List<PeriodOfTime> GetPeriodsAdjacentToRests<T>(List<PeriodOfTime> restFreePeriods, List<T> regularRests) where T : WeeklyRegularRestActivity
        {
            var result = new List<PeriodOfTime>();

            foreach (var period in restFreePeriods)
            {
                // A period borders a rest when it starts at the rest's RealRestEndTime or ends at
                // its StartTime; the order of restFreePeriods is kept.
                if (regularRests.Any(i => i.RealRestEndTime == period.StartTime) || regularRests.Any(i => i.StartTime == period.EndTime))
                {
                    result.Add(period);
                }
            }

            return result;
        }

        



        public class RestFreePeriodOfTimeInCandidate
        {
            public PeriodOfTime RestFreePeriod { get; set; }
            public RecompenseCandidateRests Candidate { get; set; }
        }
    }
}
