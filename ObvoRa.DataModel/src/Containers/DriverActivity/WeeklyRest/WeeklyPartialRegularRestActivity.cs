using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest
{
    /// <summary>
    /// Regular weekly rest split to hold a recompense: the first part (the full regular rest plus
    /// any ferry or train driving) ends at FirstPartRestEndTime, the rest goes on from
    /// SecondPartRestStartTime.
    /// </summary>
    public class WeeklyPartialRegularRestActivity : WeeklyRegularRestActivity
    {
        public static readonly TimeSpan MinimalFirstPartRestDuration = WeeklyRegularRestTime;

        public DateTime FirstPartRestEndTime { get; set; }
        public DateTime SecondPartRestStartTime { get; set; }

        /// <summary>
        /// Gap between the two parts.
        /// </summary>
        public TimeSpan SeparationDuration => SecondPartRestStartTime - FirstPartRestEndTime;

        public override EventType EventType => EventType.WeeklyPartialRegularRestActivity;
    }
}
