/*
 * Makes up the missing hours of a reduced weekly rest by shortening a neighbouring regular weekly
 * rest, instead of relying only on free time. FindRecompense takes the recompense candidates and
 * their rests from the injected finder algorithm. It keeps only the rest-free periods bordered by
 * a regular rest. For each one it cuts the bordering rest into a reduced rest, just enough for the
 * free period plus the cut to reach the recompense size. If the cut causes a violation, an extra
 * regular rest is tried in an earlier window. The first recompense that ends by the deadline is
 * returned, and the cut is recorded in WeeklyRestReplacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRecompenseFinderModifyRegular : WeekRestRecompenseFinderRegular
    {
        private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
        /// <summary>
        /// When true, candidates are tried earliest free period first; when false, longest free
        /// period first.
        /// </summary>
        private readonly bool _recompenseWeekRestInFirstFreeSpace;

        /// <summary>
        /// Used both to check the shortened rest and to recheck after an extra regular rest is
        /// added on trial.
        /// </summary>
        private readonly IWeekRestViolationChecker _weekRestViolationChecker;



        public WeekRestRecompenseFinderModifyRegular(IWeekRestViolationChecker weekRestViolationChecker, WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo, bool recompenseWeekRestInFirstFreeSpace)
        {
            _weekRestViolationChecker = weekRestViolationChecker;
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
            _recompenseWeekRestInFirstFreeSpace = recompenseWeekRestInFirstFreeSpace;
        }

        public WeekRecompenseActivity FindRecompense(List<BaseEvent> goodCandidatesForRecompensate, AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRest)
        {
            // Cleared at the start of every call, so a null result never leaves a replacement from
            // an earlier call behind.
            WeeklyRestReplacement = null;
            var maxPossibleEndRecompenseTime = _weekRestRecompenseFinderAlgo.GetMaximumEndTimeToAccomplishRecompensate(weeklyReducedRest);

            var candidatesWithRests = _weekRestRecompenseFinderAlgo.GetAlgorithmRestsAssociatedWithRecompensateCandidate(goodCandidatesForRecompensate, postAlgorithmRests, recompenseSize, weeklyReducedRest);

            // Only rest-free periods that touch a rest of exactly type WeeklyRegularRestActivity
            // at either end survive, since only those can be lengthened by cutting that rest.
            var candidatesWithRegularRests = GetCandidatesContainingRest<WeeklyRegularRestActivity>(candidatesWithRests);

            foreach (var candidateWithRegularRests in _recompenseWeekRestInFirstFreeSpace ? candidatesWithRegularRests.OrderBy(x => x.RestFreePeriod.StartTime).ToList() : 
                                                                                            candidatesWithRegularRests.OrderByDescending(i => i.RestFreePeriod.Duration).ToList())
            {
                // Holds at most two rests: the one ending where the free period starts, which is
                // tried first, and the one starting where it ends.
                var regularRests = GetRegularRestsToCut(candidateWithRegularRests);

                if (regularRests.Any())
                {
                    foreach (var regularRest in regularRests)
                    {
                        // The cut supplies what the free period lacks: for a 9 h recompense and a
                        // 5 h free period, the rest is shortened by 4 h.
                        var restCutDuration = recompenseSize - candidateWithRegularRests.RestFreePeriod.Duration;

                        // A cut as long as the whole rest would leave no rest at all, so that rest
                        // is skipped.
                        if (restCutDuration >= regularRest.Rest.RestDuration) continue;

                        WeeklyRegularRestActivity redundandRegularRest = null;

                        var restCuted = regularRest.CutMe(restCutDuration);

                        // If the shortened rest breaks a rest rule, the cut is kept only when an
                        // extra regular rest is found that removes the violation; otherwise this
                        // rest is skipped.
                        if (_weekRestViolationChecker.IsRestViolationAfterRestCut(regularRest.Rest, restCuted, postAlgorithmRests))
                        {
                            // The window for the extra rest runs from seven days before the first
                            // day of the shortened rest's week up to the shortened rest's start.
                            redundandRegularRest = TryToAddRedundandRegularRestToRemoveViolation(regularRest.Rest, restCuted, goodCandidatesForRecompensate, restCuted.StartTime.GetFirstDayOfWeekForThisDate().AddDays(-7), restCuted.StartTime, postAlgorithmRests);
                            if (redundandRegularRest == null)
                            {
                                continue;
                            }
                        }

                        // The recompense period joins the free period with the time released by
                        // the cut.
                        var candidateForRecompensateTimePeriod = CreateCandidateForRecompenseTimePeriod(regularRest.CutAt, restCuted, candidateWithRegularRests.RestFreePeriod);

                        var recompense = _weekRestRecompenseFinderAlgo.CreateRecompense(candidateForRecompensateTimePeriod, recompenseSize, weeklyReducedRest, maxPossibleEndRecompenseTime);

                        // A recompense ending after the deadline from
                        // GetMaximumEndTimeToAccomplishRecompensate is rejected, and the search
                        // goes on with the next rest or candidate.
                        if (recompense.RecompenseEndTime <= maxPossibleEndRecompenseTime)
                        {
                            WeeklyRestReplacement = new WeeklyRestReplace {ToReplaceWeeklyRest = regularRest.Rest,
                                                                           ReplaceWithWeeklyRest = restCuted,
                                                                           AddedRedundandRegularRest = redundandRegularRest
                            };

                            return recompense;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks for a full regular weekly rest that fits in a recompense candidate ending inside
        /// the window, and returns it only if adding it clears the violation caused by the cut.
        /// </summary>
        private WeeklyRegularRestActivity TryToAddRedundandRegularRestToRemoveViolation(WeeklyRegularRestActivity restToCut, WeeklyReducedRestActivity restCuted,
                                                                List<BaseEvent> goodCandidatesForRecompensate, DateTime checkStartTime, DateTime periodEndTime, AlgorithmRests postAlgorithmRests)
        {
            // Candidates shorter than a regular weekly rest cannot hold one, and each candidate
            // must end strictly inside the window.
            var candidates = goodCandidatesForRecompensate.Where(x => x.Duration >= WeeklyRegularRestActivity.WeeklyRegularRestTime && x.EndTime < periodEndTime && x.EndTime > checkStartTime).ToList();

            // Candidates are tried latest-ending first. The loop returns as soon as one candidate
            // has a fitting free period, so only that candidate is tested, even if it still
            // violates and an earlier candidate could have worked.
            foreach (var candidate in candidates.OrderByDescending(x => x.EndTime))
            {
                var rests = postAlgorithmRests.GetRestsOccuredInPeriod(candidate.StartTime, candidate.EndTime);

                var restesActivity = new RestsActivity {Rests = rests};

                var restFreePeriod = restesActivity.GetRestFreePeriodOfTimeBetween(candidate.StartTime, candidate.EndTime);

                // A free period must be long enough, must end at a real time rather than
                // DateTime.MaxValue, and must end no earlier than the window start; the
                // latest-starting one is used.
                var candidateRestFreePeriods = restFreePeriod.Where(i => i.Duration >= WeeklyRegularRestActivity.WeeklyRegularRestTime && i.EndTime < DateTime.MaxValue && i.EndTime >= checkStartTime).OrderByDescending(i => i.StartTime).ToList();

                if (candidateRestFreePeriods.Any())
                {
                    // The extra rest is exactly WeeklyRegularRestTime long and ends at the end of
                    // the chosen free period, which places it as late as possible; its week is
                    // taken from that end time.
                    var redundandRegularRest = new WeeklyRegularRestActivity
                    {
                        StartTime = candidateRestFreePeriods.First().EndTime - WeeklyRegularRestActivity.WeeklyRegularRestTime,
                        EndTime = candidateRestFreePeriods.First().EndTime,
                        FirstDayOfWeekTheRestBelongsTo = candidateRestFreePeriods.First().EndTime.GetFirstDayOfWeekForThisDate(),
                        RestActivityEndTime = candidateRestFreePeriods.First().EndTime
                    };

                    // The rest is added only for the recheck; the ReplaceRest call with null
                    // follows before returning, whatever the outcome.
                    postAlgorithmRests.AddRest(redundandRegularRest);

                    var stillIsViolation = _weekRestViolationChecker.IsRestViolationAfterRestCut(restToCut, restCuted, postAlgorithmRests);

                    postAlgorithmRests.ReplaceRest(redundandRegularRest, null);
                    
                    return stillIsViolation == false ? redundandRegularRest : null;
                }
            }
            return null;
        }


        /// <summary>
        /// For a cut at the rest's start, the period runs from the free period start to the new
        /// rest start; for example, a free period of 10:00-15:00 and a rest from 15:00 cut by 4 h
        /// give 10:00-19:00. For a cut at the rest's end, it runs from the new rest end to the free
        /// period end.
        /// </summary>
        private PeriodOfTime CreateCandidateForRecompenseTimePeriod(RegularRestToCut.CutSide cutSide, WeeklyReducedRestActivity restCuted, PeriodOfTime restFreePeriod)
        {
            if (cutSide == RegularRestToCut.CutSide.CutAtRestStart)
            {
                return new PeriodOfTime {StartTime = restFreePeriod.StartTime, EndTime = restCuted.StartTime};
            }
            return new PeriodOfTime {StartTime = restCuted.EndTime, EndTime = restFreePeriod.EndTime};
        }


        private List<RegularRestToCut> GetRegularRestsToCut(RestFreePeriodOfTimeInCandidate candidateWithRegularRest)
        {
            // The type match is exact, so subclasses of WeeklyRegularRestActivity are not taken.
            var regularRests =  candidateWithRegularRest.Candidate.CorrespodingRests.Rests.Where(i => i.GetType() == typeof(WeeklyRegularRestActivity)).Cast<WeeklyRegularRestActivity>().ToList();
            return GetRestsAdjacentToPeriod(candidateWithRegularRest.RestFreePeriod, regularRests);
        }


        private List<RegularRestToCut> GetRestsAdjacentToPeriod(PeriodOfTime period, List<WeeklyRegularRestActivity> regularRests)
        {
            List<RegularRestToCut> result = new List<RegularRestToCut>();

            var restStartAdjacentToPeriodEnd = regularRests.FirstOrDefault(i => i.StartTime == period.EndTime);
            // Adjacency uses RealRestEndTime for the rest's end and StartTime for its start; if
            // several rests match, the first in list order is used.
            var restEndAdjacentToPeriodStart = regularRests.FirstOrDefault(i => i.RealRestEndTime == period.StartTime);

            // The rest before the period is added first, so FindRecompense tries cutting its end
            // before cutting the start of the rest after the period.
            if (restEndAdjacentToPeriodStart != null)
            {
                result.Add(new RegularRestToCut {Rest = restEndAdjacentToPeriodStart, CutAt = RegularRestToCut.CutSide.CutAtRestEnd});
            }

            if (restStartAdjacentToPeriodEnd != null)
            {
                result.Add(new RegularRestToCut {Rest = restStartAdjacentToPeriodEnd, CutAt = RegularRestToCut.CutSide.CutAtRestStart});
            }
            return result;
        }

        /// <summary>
        /// Pairs a regular rest with the side that borders the free period, and produces the
        /// shortened rest.
        /// </summary>
        private class RegularRestToCut
        {
            public CutSide CutAt { get; set; }
            public WeeklyRegularRestActivity Rest { get; set; }



            /// <summary>
            /// Returns a new WeeklyReducedRestActivity and leaves Rest unchanged; the result keeps
            /// RestActivityEndTime and the week the rest belongs to.
            /// </summary>
            public WeeklyReducedRestActivity CutMe(TimeSpan cutTime)
            {
                if (CutAt == CutSide.CutAtRestStart)
                {
                    return CutMeAtStart(cutTime);
                }
                return CutMeAtEnd(cutTime);
            }

            /// <summary>
            /// Moves the start later by cutTime and ends at RealRestEndTime, so the rest shrinks
            /// from its front.
            /// </summary>
            private WeeklyReducedRestActivity CutMeAtStart(TimeSpan cutTime)
            {
                var start = Rest.StartTime + cutTime;

                return new WeeklyReducedRestActivity
                {
                    StartTime = start,
                    EndTime = Rest.RealRestEndTime,
                    RestActivityEndTime = Rest.RestActivityEndTime,
                    FirstDayOfWeekTheRestBelongsTo = Rest.FirstDayOfWeekTheRestBelongsTo
                };
            }


            /// <summary>
            /// Keeps the start and ends cutTime before RealRestEndTime, so the rest shrinks from
            /// its back.
            /// </summary>
            private WeeklyReducedRestActivity CutMeAtEnd(TimeSpan cutTime)
            {
                var end = Rest.RealRestEndTime - cutTime;

                return new WeeklyReducedRestActivity
                {
                    StartTime = Rest.StartTime, 
                    EndTime = end,
                    RestActivityEndTime = Rest.RestActivityEndTime,
                    FirstDayOfWeekTheRestBelongsTo = Rest.FirstDayOfWeekTheRestBelongsTo
                };
            }

            public enum CutSide
            {
                CutAtRestStart,
                CutAtRestEnd
            }
        }
    }
}
