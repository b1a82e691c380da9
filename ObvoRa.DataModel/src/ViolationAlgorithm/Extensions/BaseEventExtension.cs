/*
 * Interval helpers for BaseEvent: overlap length with a window, collapsing consecutive equal
 * events, finding the next list element, and trimming an event at a cut point. The trimming
 * methods make a clone only when the cut falls strictly inside the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public static class BaseEventExtension
    {
        /// <summary>
        /// Returns zero when the event and the window do not overlap, otherwise Duration minus the
        /// parts before startTime and after endTime. Example: an event from 10:00 to 12:00 with a
        /// window from 10:30 to 11:45 loses 30 and 15 minutes, giving 1 h 15 min.
        /// </summary>
        public static TimeSpan DurationBetween(this BaseEvent baseEvent, DateTime startTime, DateTime endTime)
        {
            if (startTime >= baseEvent.EndTime || endTime <= baseEvent.StartTime)
            {
                return new TimeSpan();
            }

            var startPenaltyDuration= startTime - baseEvent.StartTime;
            var endPenaltyDuration = baseEvent.EndTime - endTime;
            var result = baseEvent.Duration;

            // A negative difference means the window reaches past that edge, so nothing is cut
            // there.
            if (startPenaltyDuration.Ticks > 0)
            {
                result -= startPenaltyDuration;
            }

            if (endPenaltyDuration.Ticks > 0)
            {
                result -= endPenaltyDuration;
            }

            return result;
        }
        
        /// <summary>
        /// Each event is compared only with the last kept one, so runs of equal events collapse
        /// while equal events separated by another event both stay.
        /// </summary>
        public static List<T> RemoveSameEvents<T>(this List<T> events) where T : BaseEvent
        {
            var result = new List<T>();

            T lastEvent = null;
            foreach (var currentEvent in events)
            {
                if (lastEvent != null
                    && BaseEvent.AreEqual(lastEvent, currentEvent))
                {
                    continue;
                }

                result.Add(currentEvent);

                lastEvent = currentEvent;
            }

            return result;
        }

        /// <summary>
        /// Returns null when currentEvent is the last element; if it is absent, IndexOf gives -1
        /// and the first element comes back, or null for an empty list.
        /// </summary>
        public static T GetNextEvent<T>(this List<T> eventList, T currentEvent) where T : BaseEvent
        {
            var index = eventList.IndexOf(currentEvent);
            var nextEventIndex = index + 1;

            if (nextEventIndex >= eventList.Count)
            {
                return null;
            }

            return eventList[nextEventIndex];
        }

        public static DateTime? GetNextEventEndTime<T>(this List<T> eventList, T currentEvent) where T : BaseEvent
        {
            var nextEvent = GetNextEvent(eventList, currentEvent);
            return nextEvent?.EndTime;
        }

        /// <summary>
        /// Keeps the part from cutDateTime on; when the cut is not strictly inside the event, the
        /// same instance comes back, not a copy.
        /// </summary>
        public static T CutMyTaily<T>(this T eventItem, DateTime cutDateTime) where T : BaseEvent
        {
            if (eventItem.StartTime < cutDateTime && eventItem.EndTime > cutDateTime)
            {
                var result = (T) eventItem.Clone();
                result.StartTime = cutDateTime;
                return result;
            }

            return eventItem;
        }

        public static T CutMyHead<T>(this T eventItem, DateTime cutDateTime) where T : BaseEvent
        {
            if (eventItem.StartTime < cutDateTime && eventItem.EndTime > cutDateTime)
            {
                var result = (T)eventItem.Clone();
                result.EndTime = cutDateTime;
                return result;
            }

            return eventItem;
        }
    }
}
