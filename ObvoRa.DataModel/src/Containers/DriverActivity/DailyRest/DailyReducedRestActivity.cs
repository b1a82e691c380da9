/*
 * Models a nine-hour reduced daily rest, ranked third among the daily rest types and flagged as
 * reduced.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.DailyRest
{
    public class DailyReducedRestActivity : DailyRestActivity
    {
        public static readonly TimeSpan DailyReducedRestTime = new TimeSpan(9, 00, 00);

        /// <summary>
        /// Sequence number of this reduced rest in its week.
        /// </summary>
        public int DailyReducedRestNumber { get; set; }

        /// <summary>
        /// Unlike the regular rests, ferry or train periods do not move this end: a start at 22:00
        /// gives 07:00 the next day.
        /// </summary>
        public override DateTime FormalRestEndDate => StartTime + DailyReducedRestTime;

        public override int RestTypeOrderIndex => 3;

        public override bool IsReducedRest => true;

        public override EventType EventType => EventType.DailyReducedRestActivity;
    }
}
