/*
 * A daily rest flagged as reduced with order index 5; it differs from the irregular crew variant
 * only in that index and its event type.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.DailyRest
{
    public class DailyCrewRegularRestActivity : DailyRestActivity
    {
        public override System.DateTime FormalRestEndDate => StartTime + DailyReducedRestActivity.DailyReducedRestTime;

        public override int RestTypeOrderIndex => 5;

        public override bool IsReducedRest => true;

        public override EventType EventType => EventType.DailyCrewRegularRestActivity;
    }
}
