/*
 * An event that only spans the given start and end times, with no driver attached, and reports the
 * NoRelatedDriverActivity event type.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class NoRelatedDriverActivity : BaseEvent
    {
        public NoRelatedDriverActivity(DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
        }

        public override EventType EventType
        {
            get { return EventType.NoRelatedDriverActivity; }
        }
    }
}
