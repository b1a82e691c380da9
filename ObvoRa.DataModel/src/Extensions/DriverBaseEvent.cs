/*
 * Pairs a deserialized BaseEvent with the id of its driver and, when loaded from storage, its row
 * id; EventExtenstion.ConvertToModel fills StartTime, EndTime and EventType after construction.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Extensions
{
    public class DriverBaseEvent
    {
        public int Id { get; set; }
        public BaseEvent Event { get; set; }
        public int DriverId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int EventType { get; set; }

        public DriverBaseEvent(int driverId, BaseEvent baseEvent)
        {
            DriverId = driverId;
            Event = baseEvent;
        }

        public DriverBaseEvent(int driverId, BaseEvent baseEvent, int id) : this(driverId, baseEvent)
        {
            Id = id;
        }
    }
}
