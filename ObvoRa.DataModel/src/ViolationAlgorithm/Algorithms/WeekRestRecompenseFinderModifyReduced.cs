/*
 * Makes up a reduced weekly rest's shortfall by shortening a later reduced weekly rest instead.
 * The search covers rests between the reduced rest's real end and the deadline, takes the longest
 * first, and skips the reduced rest itself. A rest qualifies if its shortened copy still lasts at
 * least WeeklyReducedRestTime and the recompense built from the removed tail ends by the deadline.
 * The first rest that qualifies is published through WeeklyRestReplacement together with its
 * shortened copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRecompenseFinderModifyReduced
    {
        private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
        public WeekRestRecompenseFinderModifyReduced(WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo)
        {
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
        }

        public WeeklyRestReplace WeeklyRestReplacement { protected set; get; }

        public WeekRecompenseActivity FindRecompense(List<BaseEvent> goodCandidatesForRecompensate,
            AlgorithmRests postAlgorithmRests, TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRest)
        {
            // Reset on every call, so a null result never leaves a replacement from an earlier
            // call visible to the caller.
            WeeklyRestReplacement = null;
            var maximumEndTimeToAccomplishRecompensate = _weekRestRecompenseFinderAlgo.GetMaximumEndTimeToAccomplishRecompensate(weeklyReducedRest);
            // Exact type match, so types derived from WeeklyReducedRestActivity are excluded;
            // descending duration makes the first acceptable rest the longest one.
            var candidates =  postAlgorithmRests.GetRestsOccuredInPeriod(weeklyReducedRest.RealRestEndTime, maximumEndTimeToAccomplishRecompensate)
                .Where(i => i.GetType() == typeof(WeeklyReducedRestActivity)).Cast<WeeklyReducedRestActivity>().OrderByDescending(i => i.RestDuration).ToList();
            // Drops the reduced rest being compensated if it falls inside the window, so it cannot
            // compensate itself.
            candidates.Remove(weeklyReducedRest);
            foreach (var weeklyRestActivity in candidates)
            {
                var restToUse = CutRest(weeklyRestActivity, recompenseSize);
                // Example: a 30 h rest with a 4 h shortfall becomes 26 h and is kept only if 26 h
                // is at least WeeklyReducedRestTime.
                if (restToUse.EndTime < restToUse.StartTime || restToUse.RestDuration < WeeklyReducedRestActivity.WeeklyReducedRestTime)
                {
                    continue;
                }

                // The recompense window is the cut-off tail, from the shortened end to the
                // original end, exactly recompenseSize long.
                var timepd = new PeriodOfTime() {StartTime = restToUse.EndTime, EndTime = weeklyRestActivity.EndTime};
                var recompense = _weekRestRecompenseFinderAlgo.CreateRecompense(timepd, recompenseSize,
                     weeklyReducedRest, maximumEndTimeToAccomplishRecompensate);
                if (recompense.RecompenseEndTime > maximumEndTimeToAccomplishRecompensate)
                {
                    continue;
                }

                WeeklyRestReplacement = new WeeklyRestReplace()
                {
                    ToReplaceWeeklyRest = weeklyRestActivity,
                    ReplaceWithWeeklyRest = restToUse
                };
                return recompense;
            }
            return null;
        }

        /// <summary>
        /// Builds a new object rather than changing the original; only these four properties are
        /// copied, with the end moved earlier by cutSize.
        /// </summary>
        private WeeklyReducedRestActivity CutRest(WeeklyReducedRestActivity restToCut, TimeSpan cutSize)
        {
            return new WeeklyReducedRestActivity()
            {
                StartTime = restToCut.StartTime,
                EndTime = restToCut.EndTime - cutSize,
                RestActivityEndTime = restToCut.RestActivityEndTime,
                FirstDayOfWeekTheRestBelongsTo = restToCut.FirstDayOfWeekTheRestBelongsTo,
            };
        }
    }
}
