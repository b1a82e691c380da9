using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.DailyRest
{
    public class DailyRegularRestActivity : DailyRestActivity
    {
        public static readonly TimeSpan DailyRegularRestTime = new TimeSpan(11, 00, 00);

        /// <summary>
        /// 11 hours from the start, moved by the ferry or train periods inside it.
        /// </summary>
        public override DateTime FormalRestEndDate => AddFerryTrainDuration(StartTime + DailyRegularRestTime);

        public override int RestTypeOrderIndex => 1;

        public override EventType EventType => EventType.DailyRegularRestActivity;
    }
}
