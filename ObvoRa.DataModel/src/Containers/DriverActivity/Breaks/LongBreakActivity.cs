/*
 * A break whose formal end is 45 minutes after StartTime. Its order index is 1.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.Breaks
{
    public class LongBreakActivity : BreakEvent
    {
        public static readonly TimeSpan LongBreakTime = new TimeSpan(0, 45, 0);

        /// <summary>
        /// A StartTime of 10:00 gives a formal end of 10:45, whatever EndTime is.
        /// </summary>
        public override DateTime FormalRestEndDate => StartTime + LongBreakTime;
        public override int BreakTypeOrderIndex => 1;
        public override EventType EventType => EventType.LongBreakActivity;
    }
}
