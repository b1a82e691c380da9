/*
 * Groups three weekly rests: the one to swap out, the one to put in, and a regular weekly rest
 * added alongside. All three stay null until set.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;

namespace ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations
{
    
    public class WeeklyRestReplace
    {
        public WeeklyRestActivity ToReplaceWeeklyRest { get; set; }
        public WeeklyRestActivity ReplaceWithWeeklyRest { get; set; }
        public WeeklyRegularRestActivity AddedRedundandRegularRest { get; set; }

        public WeeklyRestReplace()
        {
        }
    }    
}
