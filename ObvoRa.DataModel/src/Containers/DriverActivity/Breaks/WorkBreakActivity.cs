/*
 * A break whose formal end is 30 minutes after StartTime. Its order index is 4.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.Breaks
{
    public class WorkBreakActivity : BreakEvent
    {
        public static readonly TimeSpan WorkBreakTime = new TimeSpan(0, 30, 0);

        /// <summary>
        /// A StartTime of 14:10 gives a formal end of 14:40.
        /// </summary>
        public override DateTime FormalRestEndDate => StartTime + WorkBreakTime;
        public override int BreakTypeOrderIndex => 4;
        public override EventType EventType => EventType.WorkBreakActivity;
    }
}
