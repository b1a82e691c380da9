/*
 * Holds the rests active in one time slot of the linear representation. The copying constructor
 * builds its own list, so later adds or removes on this slot leave the source list unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations
{
    /// <summary>
    /// all events at specyfic time period
    /// </summary>
    public class EventsAtTime : BaseEvent
    {
        private readonly List<RestEvent> _events;

        public EventsAtTime()
        {
            _events = new List<RestEvent>();
        }

        public EventsAtTime(List<RestEvent> events)
        {
            _events = events.ToList();
        }
        
        public List<RestEvent> Events => _events;

        public override EventType EventType => EventType.EventsAtTime;
    }
}
