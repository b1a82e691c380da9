using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations
{
    /// <summary>
    /// time linear representation of base events
    /// allows to easy remove/add events at diferent times and
    /// keeps time linearity because base event can cross many sequence of events 
    /// </summary>
    public class BaseEventTimeLinearRepresentation
    {
        /// <summary>
        /// Ordered by StartTime; each entry holds every rest covering the span from its start to
        /// the next entry's start, so an entry marks a point where the set of active rests changes.
        /// </summary>
        private readonly List<EventsAtTime> _timeLinearEentsOrdered;
        
        public BaseEventTimeLinearRepresentation()
        {
            _timeLinearEentsOrdered = new List<EventsAtTime>();
        }
        
        private BaseEventTimeLinearRepresentation(List<EventsAtTime> timeLinearEentsOrdered)
        {
            // Entries are rebuilt with their own event lists so the copy can be changed alone, but
            // the RestEvent objects inside are shared with the source.
            _timeLinearEentsOrdered = timeLinearEentsOrdered
                .Select(x => new EventsAtTime(x.Events) {StartTime = x.StartTime, EndTime = x.EndTime}).ToList();
        }

        public int Count => _timeLinearEentsOrdered.Count;


        /// <summary>
        /// Add a rest event 
        /// </summary>
        /// <param name="baseEvent"></param>
        public void AddEvent(RestEvent baseEvent)
        {
            DateTime start = baseEvent.StartTime;
            DateTime end = baseEvent.EndTime;
            // Both boundaries must exist before adding, so the event lands only in entries inside
            // its own span. Each new boundary starts as a copy of the entry before it, so rests
            // already active there stay counted.
            CreateSequenceForTime(start);
            CreateSequenceForTime(end);

            //get all sequences between [start - end) and add event
            foreach (var seq in _timeLinearEentsOrdered.SortedListGetEventsBetween(start, end,
                SearchMode.StartTimeBased))
            {
                seq.Events.Add(baseEvent);
            }
        }

        /// <summary>
        /// Remove rest event 
        /// </summary>
        /// <param name="baseEvent"></param>
        public void RemoveEvent(RestEvent baseEvent)
        {
            DateTime start = baseEvent.StartTime;
            DateTime end = baseEvent.EndTime;

            //get all sequences between [start - end) and remove event
            foreach (var seq in _timeLinearEentsOrdered.SortedListGetEventsBetween(start, end,
                SearchMode.StartTimeBased))
            {
                seq.Events.Remove(baseEvent);
            }

            //remove unecessary event dates
            var timeKeysToRemove = new List<EventsAtTime>();
            // A leading empty entry carries no rests and is dropped.
            if ((_timeLinearEentsOrdered.Count > 0) && (_timeLinearEentsOrdered[0].Events.Count == 0))
            {
                timeKeysToRemove.Add(_timeLinearEentsOrdered[0]);
            }

            // Of two neighbouring empty entries only the later one goes; the first keeps marking
            // where the earlier rests stop. Example: entries 8:00 {A}, 10:00 {}, 12:00 {} after
            // removing B lose 12:00.
            for(int i=1; i < _timeLinearEentsOrdered.Count; i++)
            {
                var prevSequence = _timeLinearEentsOrdered[i-1];
                var currSequence = _timeLinearEentsOrdered[i];
                if((currSequence.Events.Count == 0) && (prevSequence.Events.Count == 0))
                {
                    timeKeysToRemove.Add(currSequence);
                }
            }

            foreach (var sequence in timeKeysToRemove)
            {
                _timeLinearEentsOrdered.Remove(sequence);
            }
        }

        /// <summary>
        /// returns an identical sequence of rest events recorded at time right before timeKey
        /// </summary>
        /// <param name="timeKey"></param>
        /// <returns></returns>
        public List<RestEvent> GetPrevSequence(DateTime timeKey)
        {
            // This is the entry whose span contains timeKey only when no entry starts exactly at
            // timeKey; otherwise it is the one just before it.
            int index = GetPrevSequenceIndex(timeKey);
            if (index > -1)
            {
                // The live list is returned, so changes by the caller alter this representation.
                return _timeLinearEentsOrdered[index].Events;
            }
            return null;
        }

        /// <summary>
        /// returns a sequence of rest events recorded at time timeKey
        /// </summary>
        /// <param name="timeKey"></param>
        /// <returns></returns>
        public List<RestEvent> GetSequenceAtTime(DateTime timeKey)
        {
            int index = _timeLinearEentsOrdered.SortedListGetFirstGreatOrEqualStartTimeBased(timeKey);
            if ((index > -1) && (_timeLinearEentsOrdered[index].StartTime == timeKey))
            {
                return _timeLinearEentsOrdered[index].Events;
            }

            return null;
        }

        /// <summary>
        /// returns a list of sequences of rest events recorded at time >= startTime and < endTime
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public List<EventsAtTime> GetSequencesBetween(DateTime startTime, DateTime endTime)
        {
            return _timeLinearEentsOrdered.SortedListGetEventsBetween(startTime, endTime, SearchMode.StartTimeBased);
        }

        public BaseEventTimeLinearRepresentation Copy()
        {
            return new BaseEventTimeLinearRepresentation(_timeLinearEentsOrdered);
        }

        private int GetPrevSequenceIndex(DateTime timeKey)
        {
            int index = _timeLinearEentsOrdered.SortedListGetFirstGreatOrEqualStartTimeBased(timeKey);
            if (index <= -1)
            {
                // No entry starts at or after timeKey, so the last entry is the one before it; on
                // an empty list this gives -1.
                return _timeLinearEentsOrdered.Count - 1;
            }

            return index - 1;
        }
        
        private void CreateSequenceForTime(DateTime eventTime)
        {
            if (!ContainsKey(eventTime))
            {
                int prevSequence = GetPrevSequenceIndex(eventTime);
                var prevSequenceEvents = prevSequence > -1
                    ? _timeLinearEentsOrdered[prevSequence].Events
                    : new List<RestEvent>();
                var newSequence = new EventsAtTime()
                {
                    StartTime = eventTime,
                    EndTime = eventTime
                };
                // The new boundary inherits the rests still running at that moment from the entry
                // before it.
                newSequence.Events.AddRange(prevSequenceEvents);

                int insIndex = prevSequence + 1;
                // Inserting right after the preceding entry keeps the list sorted by StartTime.
                _timeLinearEentsOrdered.Insert(insIndex, newSequence);
            }
        }

        private bool ContainsKey(DateTime eventTime)
        {
            int index = _timeLinearEentsOrdered.SortedListGetFirstGreatOrEqualStartTimeBased(eventTime);
            if ((index > -1) && (_timeLinearEentsOrdered[index].StartTime == eventTime))
            {
                return true;
            }

            return false;
        }
    }
}
