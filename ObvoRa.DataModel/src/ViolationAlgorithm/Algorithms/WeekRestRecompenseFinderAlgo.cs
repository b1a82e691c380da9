/*
 * Decides where a weekly rest compensation can be placed for a reduced weekly rest. It keeps
 * candidate rest periods that start after the reduced rest ends and before a deadline, and whose
 * length beyond a daily reduced rest covers the compensation. It pairs each kept candidate with
 * the algorithm rests that fall inside it. It builds a compensation activity that ends at the
 * candidate's end, or at the deadline when that deadline falls inside the candidate. The deadline
 * is either the rest's mobility package period end or a fixed span after the rest's week.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRecompenseFinderAlgo
    {
        private static int OneWeekDays = 7;
        /// <summary>
        /// Built from the days, hours, minutes, seconds constructor, so this is 21 days: the time
        /// allowed after the end of the reduced rest's week when no mobility package period end is
        /// set.
        /// </summary>
        public static TimeSpan TimeDurationToAccomplishRecompensate = new TimeSpan(3 * OneWeekDays, 0, 0, 0);

        public const int OneWeek = 1;
        public const int TwoWeeks = 2;

        /// <summary>
        /// Filters the candidates first and then attaches to each kept candidate the algorithm
        /// rests that occurred inside its interval; the attached rests are null when none occurred.
        /// </summary>
        public List<WeekRestRecompenseFinder.RecompenseCandidateRests> GetAlgorithmRestsAssociatedWithRecompensateCandidate(List<BaseEvent> goodCandidatesForRecompensate,
                                                                                                   AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize,
                                                                                                   WeeklyReducedRestActivity weeklyReducedRest)
        {
            var bestMatchedCanditatesForRecompensate = GetBestMatchedCanditatesForRecompensate(goodCandidatesForRecompensate, recompenseSize, weeklyReducedRest);
            var recompenseCandidateRests = new List<WeekRestRecompenseFinder.RecompenseCandidateRests>();
            foreach (var recompenseCandidate in bestMatchedCanditatesForRecompensate)
            {
                var correspodingRests = GetAlgorithmRestsCorrespondingToCandidate(recompenseCandidate, postAlgorithmRests);
                recompenseCandidateRests.Add(new WeekRestRecompenseFinder.RecompenseCandidateRests { RecompenseCandidate = recompenseCandidate, CorrespodingRests = correspodingRests });
            }

            return recompenseCandidateRests;
        }

        /// <summary>
        /// Expects the candidates sorted by start time, because both the starting index search and
        /// the early break below depend on that order; returns an empty list when nothing
        /// qualifies.
        /// </summary>
        public List<BaseEvent> GetBestMatchedCanditatesForRecompensate(List<BaseEvent> goodCandidatesForRecompensate, TimeSpan recompenseSize,
                                                                       WeeklyReducedRestActivity weeklyReducedRest)
        {
            var candidatesForRecompensate = new List<BaseEvent>();
            // A negative index means no candidate starts at or after the reduced rest's end, so
            // there is nothing to scan.
            int firstGreatOrEqualStartTimeIndex = goodCandidatesForRecompensate.SortedListGetFirstGreatOrEqualStartTimeBased(weeklyReducedRest.EndTime);
            if (firstGreatOrEqualStartTimeIndex < 0)
            {
                return candidatesForRecompensate;
            }

            var maximumEndTimeToAccomplishRecompensate = GetMaximumEndTimeToAccomplishRecompensate(weeklyReducedRest);
            for (int i = firstGreatOrEqualStartTimeIndex; i < goodCandidatesForRecompensate.Count; i++)
            {
                var recompenseCandidate = goodCandidatesForRecompensate[i];
                // Because the list is sorted, the first candidate starting at or after the
                // deadline ends the scan; every later one starts even later.
                if (recompenseCandidate.StartTime >= maximumEndTimeToAccomplishRecompensate)
                {
                    break;
                }

                // A candidate qualifies only if what remains after reserving a daily reduced rest
                // inside it is at least the compensation size.
                var includeCandidate = GetTimeAvailableForRecompense(recompenseCandidate) >= recompenseSize;
                if (includeCandidate)
                {
                    candidatesForRecompensate.Add(recompenseCandidate);
                }
            }

            return candidatesForRecompensate;
        }

        /// <summary>
        /// By default the compensation takes the last recompenseSize of the candidate. Example: a
        /// candidate from 10:00 to 20:00, a size of 3h and a deadline of 15:00 give 15:00 &lt;
        /// 20:00 and 12:00 &gt;= 10:00, so the compensation becomes 12:00 to 15:00. With a deadline
        /// of 12:00, 09:00 would fall before the candidate's start, so it stays at 17:00 to 20:00.
        /// </summary>
        public virtual WeekRecompenseActivity CreateRecompense(PeriodOfTime recompenseCandidate, TimeSpan recompenseSize,
                                                               WeeklyReducedRestActivity weeklyReducedRest, DateTime maximumEndTimeToAccomplishRecompensate)
        {
            var start = recompenseCandidate.EndTime - recompenseSize;
            var end = recompenseCandidate.EndTime;
            var createRecompense = maximumEndTimeToAccomplishRecompensate < recompenseCandidate.EndTime &&
                                   (maximumEndTimeToAccomplishRecompensate - recompenseSize) >= recompenseCandidate.StartTime; //create recompense inside the recompense candidate interval to reduce algorithm penalty 
            if (createRecompense)
            {
                start = maximumEndTimeToAccomplishRecompensate - recompenseSize;
                end = maximumEndTimeToAccomplishRecompensate;
            }
            // RestStartTimeTheRecompenseBelongsTo ties the compensation back to the reduced rest
            // it pays off, keyed by that rest's start time.
            return new WeekRecompenseActivity { StartTime = start, EndTime = end, RecompenseEndTime = end, RestStartTimeTheRecompenseBelongsTo = weeklyReducedRest.StartTime };
        }

        private RestsActivity GetAlgorithmRestsCorrespondingToCandidate(BaseEvent recompenseCandidate, AlgorithmRests postAlgorithmRests)
        {
            var rests = postAlgorithmRests.GetRestsOccuredInPeriod(recompenseCandidate.StartTime, recompenseCandidate.EndTime);
            if (rests.Any())
            {
                return new RestsActivity() { Rests = rests };
            }

            // Null rather than an empty container signals that no algorithm rest lies inside the
            // candidate.
            return null;
        }

        /// <summary>
        /// A set mobility package period end takes priority. Otherwise the deadline is one week
        /// after the first day of the rest's week, which is the end of that week, plus the 21 days
        /// above.
        /// </summary>
        public DateTime GetMaximumEndTimeToAccomplishRecompensate(WeeklyReducedRestActivity weeklyReducedRest)
        {
            if (weeklyReducedRest.MobilityPackagePeriodEndTime != null)
            {
                return (DateTime)weeklyReducedRest.MobilityPackagePeriodEndTime;
            }
            return weeklyReducedRest.FirstDayOfWeekTheRestBelongsTo.AddWeeksUtcIncludingDts(OneWeek).AddUtcIncludingDts(TimeDurationToAccomplishRecompensate);
        }

        /// <summary>
        /// Can be negative when the candidate is shorter than a daily reduced rest; such a
        /// candidate then never meets a positive compensation size.
        /// </summary>
        public TimeSpan GetTimeAvailableForRecompense(BaseEvent recompenseCandidate)
        {
            return recompenseCandidate.Duration - DailyReducedRestActivity.DailyReducedRestTime;
        }
    }
}
