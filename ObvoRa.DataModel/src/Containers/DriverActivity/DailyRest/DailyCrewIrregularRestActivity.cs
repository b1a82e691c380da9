/*
 * A daily rest flagged as reduced with order index 6, whose formal end reuses the reduced length
 * defined on DailyReducedRestActivity.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.DailyRest
{
    public class DailyCrewIrregularRestActivity : DailyRestActivity
    {
        public override System.DateTime FormalRestEndDate => StartTime + DailyReducedRestActivity.DailyReducedRestTime;

        public override int RestTypeOrderIndex => 6;

        public override bool IsReducedRest => true;

        public override EventType EventType => EventType.DailyCrewIrregularRestActivity;
    }
}
