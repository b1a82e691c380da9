/*
 * A weekly rest ending formally 45 hours after its start, extended by ferry or train crossings
 * that begin before that end; its order index is 0.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest
{
    public class WeeklyRegularRestActivity : WeeklyRestActivity
    {
        public static readonly TimeSpan WeeklyRegularRestTime = new TimeSpan(45, 00, 00); 

        public override EventType EventType
        {
            get { return EventType.WeeklyRegularRestActivity; }
        }


        public override DateTime FormalRestEndDate
        {
            get
            {
                DateTime restEnd = StartTime + WeeklyRegularRestTime;
                // The exit is tested against the end already extended by the entry, so both can
                // apply: a start at 0h gives 45h, an entry at 40h lasting 2h gives 47h, and an
                // exit at 46h then adds its own duration.
                if (FerryTrainEntryStartTime != null && restEnd > FerryTrainEntryStartTime)
                    restEnd += FerryTrainEntryDuration;
                if (FerryTrainExitStartTime != null && restEnd > FerryTrainExitStartTime)
                    restEnd += FerryTrainExitDuration;
                return restEnd;
            }
        }
        public override int RestTypeOrderIndex => 0;
    }
}
