/*
 * A daily rest whose formal end is a fixed seven hours after its start, so 22:00 gives 05:00; its
 * order index is 7.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.DailyRest
{
    public class DailyMinimalRestActivity : DailyRestActivity
    {
        public static readonly TimeSpan ReducedRestTime = new TimeSpan(7, 00, 00);

        public override DateTime FormalRestEndDate => StartTime + ReducedRestTime;

        public override int RestTypeOrderIndex => 7;

        public override EventType EventType => EventType.DailyMinimalRestActivity;
    }
}
