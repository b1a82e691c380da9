/*
 * A break event whose formal end lies a fixed span after its start; it reports order index 2 among
 * break types.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.Breaks
{
    public class FirstPartialBreakActivity : BreakEvent
    {
        /// <summary>
        /// Fifteen minutes, so a StartTime of 10:00 gives a FormalRestEndDate of 10:15.
        /// </summary>
        public static readonly TimeSpan FirstPartialBreakTime = new TimeSpan(00, 15, 00);

        public override EventType EventType => EventType.FirstPartialBreakActivity;

        /// <summary>
        /// <see cref="StatutoryRestTimeRestEvent.FormalRestEndDate"/>
        /// </summary>
        public override DateTime FormalRestEndDate => StartTime + FirstPartialBreakTime;

        public override int BreakTypeOrderIndex => 2;
    }
}
