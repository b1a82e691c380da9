using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Interfaces;

namespace ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest
{
    public abstract class WeeklyRestActivity : RestEvent, IFerryTrainRestActivity
    {
        /// <summary>
        /// Order index used to rank weekly rest types starting at the same moment.
        /// </summary>
        public abstract int RestTypeOrderIndex { get; }

        /// <summary>
        /// End of the rest activities this weekly rest was found in; MaxValue while the rest is still open.
        /// </summary>
        public DateTime RestActivityEndTime { get; set; }

        public DateTime FirstDayOfWeekTheRestBelongsTo { get; set; }

        /// <summary>
        /// Length this rest was required to have when checked.
        /// </summary>
        public TimeSpan ExpectedRestDuration { get; set; }

        public bool IsMobilityPackageRest { get; set; }

        /// <summary>
        /// Marks a rest that the algorithm added to fill the required rest count.
        /// </summary>
        public bool IsAddedRedundandRest { get; set; }

        /// <summary>
        /// Start used for the distance to the previous weekly rest when the rest was moved; null when not moved.
        /// </summary>
        public DateTime? ConditionalStartTime { get; set; }

        public bool HasNextMobilityPackageRest { get; set; }

        /// <summary>
        /// End of the period in which the recompense of a mobility package rest must be taken; null when not set.
        /// </summary>
        public DateTime? MobilityPackagePeriodEndTime { get; set; }

        public DateTime? FerryTrainEntryStartTime { get; set; }
        public DateTime? FerryTrainExitStartTime { get; set; }
        public TimeSpan FerryTrainEntryDuration { get; set; }
        public TimeSpan FerryTrainExitDuration { get; set; }
        public TimeSpan TotalFerryTrainDriveDuration => FerryTrainEntryDuration + FerryTrainExitDuration;
    }
}
