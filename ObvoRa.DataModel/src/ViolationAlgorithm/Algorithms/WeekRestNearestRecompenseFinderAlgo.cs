/*
 * Places a weekly rest recompense at the very start of a given period and ties it to the reduced
 * rest it makes up for.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestNearestRecompenseFinderAlgo : WeekRestRecompenseFinderAlgo
    {
        public override WeekRecompenseActivity CreateRecompense(PeriodOfTime recompenseCandidate, System.TimeSpan recompenseSize, WeeklyReducedRestActivity weeklyReducedRest, System.DateTime maximumEndTimeToAccomplishRecompensate)
        {
            var recompenseStartTime = recompenseCandidate.StartTime;
            // For example, a period starting at 08:00 with a 9h size gives 08:00–17:00. The
            // period's end and the deadline are not checked here, so callers compare
            // RecompenseEndTime themselves. RestStartTimeTheRecompenseBelongsTo links the
            // recompense back to the reduced rest.
            var recompenseEndTime = recompenseCandidate.StartTime + recompenseSize;

            return new WeekRecompenseActivity
            {
                StartTime = recompenseStartTime,
                EndTime = recompenseEndTime,
                RecompenseEndTime = recompenseEndTime,
                RestStartTimeTheRecompenseBelongsTo = weeklyReducedRest.StartTime
            };
        }
    }
}
