using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Interfaces;

namespace ObvoRa.DataModel.Containers.DriverActivity.DailyRest
{
    public abstract class DailyRestActivity : RestEvent, IFerryTrainRestActivity
    {
        /// <summary>
        /// Order index used to rank daily rest types; the lowest is the most valuable rest.
        /// </summary>
        public abstract int RestTypeOrderIndex { get; }

        public virtual bool IsReducedRest => false;

        public bool IsFerryTrainRest { get; set; }

        /// <summary>
        /// Set when a regular rest is counted as reduced, to test whether its time can hold a recompense.
        /// </summary>
        public bool IsForcedReducedRest { get; set; }

        /// <summary>
        /// The part of the rest that ends the working day; for a split rest it is the second part.
        /// </summary>
        public virtual DateTime MostSignificantPartStartTime => StartTime;

        public DateTime MostSignificantPartEndTime => EndTime;

        /// <summary>
        /// End of the rest as far as it counts for the analysed day.
        /// </summary>
        public DateTime RestAcceptableEndTime { get; set; }

        public DateTime? FerryTrainEntryStartTime { get; set; }
        public DateTime? FerryTrainExitStartTime { get; set; }
        public TimeSpan FerryTrainEntryDuration { get; set; }
        public TimeSpan FerryTrainExitDuration { get; set; }
        public TimeSpan TotalFerryTrainDriveDuration => FerryTrainEntryDuration + FerryTrainExitDuration;

        /// <summary>
        /// The required end moves by each ferry or train period that starts before it.
        /// </summary>
        protected DateTime AddFerryTrainDuration(DateTime restEnd)
        {
            if (FerryTrainEntryStartTime != null && restEnd > FerryTrainEntryStartTime)
                restEnd += FerryTrainEntryDuration;
            if (FerryTrainExitStartTime != null && restEnd > FerryTrainExitStartTime)
                restEnd += FerryTrainExitDuration;
            return restEnd;
        }
    }
}
