/*
 * A partial break with order index 5. Its formal end is measured from the start of the second
 * part, not from its own StartTime.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.Breaks
{
    public class WorkPartialBreakActivity : PartialBreakActivityBase
    {
        public override int BreakTypeOrderIndex => 5;
        public override EventType EventType => EventType.WorkPartialBreakActivity;
        /// <summary>
        /// Adds FirstPartialBreakActivity.FirstPartialBreakTime to SecondPartBreakStartTime.
        /// Without a second-part start, the result is DateTime.MinValue.
        /// </summary>
        public override DateTime FormalRestEndDate
        {
            get
            {
                if (SecondPartBreakStartTime.HasValue)
                {
                    return SecondPartBreakStartTime.Value + FirstPartialBreakActivity.FirstPartialBreakTime;
                }
                return default(DateTime);
            }
        }
    }
}
