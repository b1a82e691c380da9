using System;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest
{
    public class WeekRecompenseActivity : RestEvent
    {
        /// <summary>
        /// Till when does the Recompense-Rest lasts. The classic case where the recompense has to be added is
        /// in the <see cref="WeeklyRegularRestActivity"/>, when the <see cref="WeeklyRegularRestActivity.WeeklyRegularRestTime"/>
        /// is not kept, and the Crew classes (<see cref="DailyCrewIrregularRestActivity"/> and 
        /// <see cref="DailyCrewRegularRestActivity"/>)
        /// have to be used. In this case the Recompense has to make up for "how much the rest before, which wasn't necessarily
        /// <see cref="WeeklyRegularRestActivity"/> but also could be just a <see cref="DailyCrewRegularRestActivity"/>,
        /// and in this case the RealRestEndTime of this regular rest would be taken into count for the calculation 
        /// of this <see cref="WeekRecompenseActivity"/>
        /// </summary>
        public DateTime RecompenseEndTime { get; set; }

        /// <summary>
        /// Due to the fact that this <see cref="WeekRecompenseActivity"/> might pertain to more than a single
        /// <see cref="WeeklyRestActivity"/> (because someone might not complain the <see cref="WeeklyRegularRestActivity"/>, for example,
        /// and then complain the <see cref="FirstWeeklyMiniRestActivity"/> next one. In this case, the question would be which one of the
        /// two is more important. For calculations and for the <see cref="RestActivitiesTimelineControl"/>, in particular, we think
        /// that because the <see cref="WeeklyRegularRestActivity"/> has a much longer time, 45:00 hours, it should be considered. But
        /// for cases such as having to end the count in wrist watches, etc, we preserve the exact date the <see cref="WeekRecompenseActivity"/>
        /// was answering to.
        /// </summary>
        public DateTime RestStartTimeTheRecompenseBelongsTo { get; set; }

        public override EventType EventType
        {
            get { return EventType.WeekRecompenseActivity; }
        }

        /// <summary>
        /// The formal end is the recorded end itself, with no fixed duration added.
        /// </summary>
        public override DateTime FormalRestEndDate => EndTime;
        /// <summary>
        /// MinValue means no recompense end was set, and the base real end is used. Otherwise the
        /// earlier of the two ends wins.
        /// </summary>
        public override DateTime RealRestEndTime => (RecompenseEndTime == DateTime.MinValue) ? base.RealRestEndTime : ((RecompenseEndTime < base.RealRestEndTime) ? RecompenseEndTime : base.RealRestEndTime);
    }
}
