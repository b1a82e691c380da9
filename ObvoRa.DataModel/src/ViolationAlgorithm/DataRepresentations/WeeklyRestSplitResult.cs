/*
 * Pairs a partial regular weekly rest produced by a split with a PeriodOfTime stored as the split
 * distance.
 */
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;

namespace ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations
{
    
    public class WeeklyRestSplitResult
    {
        public WeeklyPartialRegularRestActivity SplitedRest { get; set; }
        public PeriodOfTime SplitDistance { get; set; }
        public WeeklyRestSplitResult()
        {
        }
    }
}
