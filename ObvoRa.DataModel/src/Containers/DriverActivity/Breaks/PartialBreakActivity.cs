/*
 * Defines two break types, with order indices 0 and 3. The first part's formal end is counted from
 * the start of its second part, while the standalone second part ends 30 minutes after its own
 * StartTime.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.Breaks
{
    public class PartialBreakActivity : PartialBreakActivityBase
    {
        public override int BreakTypeOrderIndex => 0;

        public override EventType EventType => EventType.PartialBreakActivity;
        /// <summary>
        /// With SecondPartBreakStartTime at 12:00, the formal end is 12:30. Without a second part,
        /// it is DateTime.MinValue.
        /// </summary>
        public override DateTime FormalRestEndDate
        {
            get
            {
                if (SecondPartBreakStartTime.HasValue)
                {
                    return SecondPartBreakStartTime.Value + SecondPartialBreakActivity.SecondPartialBreakTime;
                }
                return default(DateTime);
            }
        }
    }

    public class SecondPartialBreakActivity : BreakEvent
    {
        public static readonly TimeSpan SecondPartialBreakTime = new TimeSpan(0, 30, 0);
        public override EventType EventType => EventType.SecondPartialBreakActivity;

        public override DateTime FormalRestEndDate => StartTime + SecondPartialBreakTime;
        public override int BreakTypeOrderIndex => 3;
    }
}
