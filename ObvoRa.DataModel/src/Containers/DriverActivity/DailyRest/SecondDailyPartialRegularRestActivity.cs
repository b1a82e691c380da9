/*
 * Models the second, nine-hour part of a split regular daily rest as a plain timeline event that
 * carries its own ferry or train entry and exit data.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Interfaces;

namespace ObvoRa.DataModel.Containers.DriverActivity.DailyRest
{
    public class SecondDailyPartialRegularRestActivity : BaseEvent, IFerryTrainRestActivity
    {
        /// <summary>
        /// DailyPartialRegularRestActivity uses this value to set its formal end and its total
        /// length.
        /// </summary>
        public static readonly TimeSpan SecondDailyPartialRegularRestTime = new TimeSpan(9, 00, 00);

        public DateTime? FerryTrainEntryStartTime { get; set; }
        public DateTime? FerryTrainExitStartTime { get; set; }
        public TimeSpan FerryTrainEntryDuration { get; set; }
        public TimeSpan FerryTrainExitDuration { get; set; }
        public TimeSpan TotalFerryTrainDriveDuration => FerryTrainEntryDuration + FerryTrainExitDuration;

        public override EventType EventType => EventType.SecondDailyPartialRegularRestActivity;
    }
}
