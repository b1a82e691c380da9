/*
 * A plain event covering one start-to-end span of a related driver's activity, reported with the
 * RelatedDriverActivityEvent type. VehicleSourceDriverActivityInfo creates one for each activity
 * added to it.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class RelatedDriverActivityEvent : BaseEvent
    {
        public RelatedDriverActivityEvent(DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
        }

        public override EventType EventType
        {
            get
            {
                return EventType.RelatedDriverActivityEvent;
            }
        }
    }
}
