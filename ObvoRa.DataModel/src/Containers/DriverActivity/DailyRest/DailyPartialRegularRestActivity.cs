using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.DailyRest
{
    /// <summary>
    /// Regular daily rest taken in two parts (at least 3 hours, then at least 9 hours).
    /// </summary>
    public class DailyPartialRegularRestActivity : DailyRestActivity
    {
        public static readonly TimeSpan DailyPartialRegularRestTime = FirstDailyPartialRegularRestActivity.FirstDailyPartialRegularRestTime + SecondDailyPartialRegularRestActivity.SecondDailyPartialRegularRestTime;

        public DateTime FirstPartRestEndTime { get; set; }
        public DateTime SecondPartRestStartTime { get; set; }

        /// <summary>
        /// Measured from the start of the second part, like the split breaks.
        /// </summary>
        public override DateTime FormalRestEndDate => AddFerryTrainDuration(SecondPartRestStartTime + SecondDailyPartialRegularRestActivity.SecondDailyPartialRegularRestTime);

        public override DateTime MostSignificantPartStartTime => SecondPartRestStartTime;

        public override int RestTypeOrderIndex => 2;

        public override EventType EventType => EventType.DailyPartialRegularRestActivity;
    }
}
