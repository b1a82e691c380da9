using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest
{
    public class WeeklyReducedRestActivity : WeeklyRestActivity
    {
        public static readonly TimeSpan WeeklyReducedRestTime = new TimeSpan(24, 00, 00);

        public override EventType EventType => EventType.WeeklyReducedRestActivity;

        /// <summary>
        /// Measured against the regular 45 hours (moved by the ferry or train periods inside it),
        /// so RestDuration gives the real length of a reduced rest and the shortfall to recompense.
        /// </summary>
        public override DateTime FormalRestEndDate
        {
            get
            {
                DateTime restEnd = StartTime + WeeklyRegularRestActivity.WeeklyRegularRestTime;
                if (FerryTrainEntryStartTime != null && restEnd > FerryTrainEntryStartTime)
                    restEnd += FerryTrainEntryDuration;
                if (FerryTrainExitStartTime != null && restEnd > FerryTrainExitStartTime)
                    restEnd += FerryTrainExitDuration;
                return restEnd;
            }
        }

        public override int RestTypeOrderIndex => 1;

        /// <summary>
        /// Start of the recompense found for this rest; null while none is found.
        /// </summary>
        public DateTime? RecompenseDate { get; set; }

        /// <summary>
        /// Time missing to a regular weekly rest; ferry or train driving does not count as rest.
        /// </summary>
        public TimeSpan GetRecompenseDuration()
        {
            var recompense = WeeklyRegularRestActivity.WeeklyRegularRestTime + TotalFerryTrainDriveDuration - RestDuration;
            return recompense > TimeSpan.Zero ? recompense : TimeSpan.Zero;
        }
    }
}
