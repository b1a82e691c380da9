namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
    using ObvoRa.DataModel.Extensions;

    /// <summary>
    /// The base event selector extension.
    /// </summary>
    public static class BaseEventSelectorExtension
    {
        /// <summary>
        /// The get events between start and end
        /// from the list which is sorted by start time.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startDate">
        /// The start date.
        /// </param>
        /// <param name="endDate">
        /// The end date which is not included in result.
        /// </param>
        /// <typeparam name="T">
        /// The type all events.
        /// </typeparam>
        /// <returns>
        /// The events between start and end.
        /// </returns>
        public static List<T> SortedListGetEventsBetween<T>(this List<T> sortedEventsList, DateTime? startDate, DateTime? endDate, SearchMode searchMode) where T : BaseEvent
        {
            // The end comparator is ">=", so an event whose checked time equals endDate stops the
            // scan and is left out of the result.
            var end = new GreaterOrEqual();
            return sortedEventsList.SortedListGetEventsBetweenGeneral(startDate, endDate, searchMode, end);
        }

        /// <summary>
        /// The get events between start and end
        /// from the list which is sorted by start time.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startDate">
        /// The start date.
        /// </param>
        /// <param name="endDate">
        /// The end date which is included in result.
        /// </param>
        /// <typeparam name="T">
        /// The type all events.
        /// </typeparam>
        /// <returns>
        /// The events between start and end.
        /// </returns>
        public static List<T> SortedListGetEventsBetweenIncludeEventAtEndBorder<T>(this List<T> sortedEventsList, DateTime? startDate, DateTime? endDate) where T : BaseEvent
        {
            // The end comparator is ">", so an event starting exactly at endDate is still
            // included, and only a later start stops the scan.
            var end = new GreaterThen();
            return sortedEventsList.SortedListGetEventsBetweenGeneral(startDate, endDate, SearchMode.StartTimeBased, end);
        }

        /// <summary>
        /// The get events between start and end
        /// from the list which is sorted by start time.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startDate">
        /// The start date.
        /// </param>
        /// <param name="endDate">
        /// The end date which is included in result.
        /// </param>
        /// <typeparam name="T">
        /// The type all events.
        /// </typeparam>
        /// <returns>
        /// The events between start and end.
        /// </returns>
        public static List<T> SortedListGetEventsBetweenContactBorder<T>(this List<T> sortedEventsList, DateTime? startDate, DateTime? endDate) where T : BaseEvent
        {
            // End-time based with ">": an event is kept while its EndTime is at most endDate. The
            // scan stops at the first event ending after endDate, even if later events would still
            // fit.
            var end = new GreaterThen();
            return sortedEventsList.SortedListGetEventsBetweenGeneral(startDate, endDate, SearchMode.StartTimeEndTimeBased, end);
        }

        /// <summary>
        /// The get events between start and end
        /// from the list which is sorted by start time.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startDate">
        /// The start date.
        /// </param>
        /// <param name="endDate">
        /// The end date which is included in result.
        /// </param>
        /// <typeparam name="T">
        /// The type all events.
        /// </typeparam>
        /// <returns>
        /// The events between start and end.
        /// </returns>
        public static List<T> SortedListGetEventsBetweenCutAtBeginBorder<T>(this List<T> sortedEventsList, DateTime startDate, DateTime endDate) where T : BaseEvent
        {
            // The result may hold new event objects produced by CutMyTaily next to the original
            // instances from the input list.
            var resultEvents = new List<T>();
            if (!sortedEventsList.Any())
            {
                return resultEvents;
            }

            // Starts from the last event that begins before startDate, because that event may
            // still run across startDate and then has to be trimmed.
            var startIndex = sortedEventsList.SortedListGetFirstLessStartTimeBased(startDate);

            var endIndex = sortedEventsList.SortedListGetFirstGreatOrEqualStartTimeBased(endDate);

            // A negative start index means no event begins before startDate, so scanning starts
            // from the first element.
            if (startIndex < 0)
            {
                startIndex = 0;
            }

            // A negative end index means no event starts at or after endDate, so the scan runs to
            // the last element.
            if (endIndex < 0)
            {
                endIndex = sortedEventsList.Count - 1;
            }

            for (var i = startIndex; i <= endIndex; i++)
            {
                var baseEvent = sortedEventsList[i];
                // The list is sorted by start time, so the first event starting at or after
                // endDate ends the scan.
                if (baseEvent.StartTime >= endDate)
                {
                    return resultEvents;
                }

                if (baseEvent.EndTime <= startDate)
                {
                    continue;
                }

                // Only the part of the event from startDate onward is kept. Example: an event from
                // 08:00 to 10:00 with startDate 09:00 gives 09:00 to 10:00. The end is not cut
                // here.
                if (baseEvent.StartTime < startDate && baseEvent.EndTime > startDate)
                {
                    var choppedEvent = baseEvent.CutMyTaily(startDate);
                    resultEvents.Add(choppedEvent);
                }
                else
                {
                    resultEvents.Add(baseEvent);
                }
            }

            return resultEvents;
        }

        /// <summary>
        /// The get events between start and end
        /// from the list which is sorted by start time.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startDate">
        /// The start date.
        /// </param>
        /// <param name="endDate">
        /// The end date which is included in result.
        /// </param>
        /// <typeparam name="T">
        /// The type all events.
        /// </typeparam>
        /// <returns>
        /// The events between start and end.
        /// </returns>
        public static List<T> SortedListGetEventsBetweenCutAtBorder<T>(this List<T> sortedEventsList, DateTime startDate, DateTime endDate) where T : BaseEvent
        {
            var resultEvents = new List<T>();

            if (!sortedEventsList.Any())
            {
                return resultEvents;
            }

            // Same index setup as the begin-cut variant. Events earlier than startIndex are
            // skipped by the EndTime check below.
            var startIndex = sortedEventsList.SortedListGetFirstLessStartTimeBased(startDate);

            var endIndex = sortedEventsList.SortedListGetFirstGreatOrEqualStartTimeBased(endDate);

            if (startIndex < 0)
            {
                startIndex = 0;
            }

            if (endIndex < 0)
            {
                endIndex = sortedEventsList.Count - 1;
            }

            for (var i = startIndex; i <= endIndex; i++)
            {
                var baseEvent = sortedEventsList[i];
                if (baseEvent.EndTime <= startDate)
                {
                    continue;
                }

                // Here "continue" is used instead of return, so every index up to endIndex is
                // checked.
                if (baseEvent.StartTime >= endDate)
                {
                    continue;
                }

                // An event that spans the whole window is cut on both sides. Example: 07:00 to
                // 12:00 with a window of 09:00 to 10:00 gives 09:00 to 10:00.
                if (baseEvent.StartTime < startDate && baseEvent.EndTime > endDate)
                {
                    var choppedEvent = baseEvent.CutMyTaily(startDate).CutMyHead(endDate);
                    resultEvents.Add(choppedEvent);
                }
                else if (baseEvent.StartTime < startDate && baseEvent.EndTime > startDate)
                {
                    var choppedEvent = baseEvent.CutMyTaily(startDate);
                    resultEvents.Add(choppedEvent);
                }
                else if (baseEvent.StartTime < endDate && baseEvent.EndTime > endDate)
                {
                    var choppedEvent = baseEvent.CutMyHead(endDate);
                    resultEvents.Add(choppedEvent);
                }
                else
                {
                    resultEvents.Add(baseEvent);
                }
            }

            return resultEvents;
        }

        /// <summary>
        /// Gets all events, which are between startDate and endDate.
        /// (i.e. all events completely happened between startDate and endDate)
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startDate">
        /// The start date.
        /// </param>
        /// <param name="endDate">
        /// The end date.
        /// </param>
        /// <typeparam name="T">
        /// The type all events
        /// </typeparam>
        /// <returns>
        /// The events between start and end.
        /// </returns>
        public static List<T> SortedListGetEventsBetweenCovering<T>(this List<T> sortedEventsList, DateTime? startDate, DateTime? endDate) where T : BaseEvent
        {
            // For an empty input, the same list instance is returned, not a new one.
            if (sortedEventsList.Count == 0)
            {
                return sortedEventsList;
            }

            var startIndex = 0;
            var endIndex = sortedEventsList.Count - 1;

            if (startDate != null)
            {
                // Starts at the last event that begins at or before startDate, then moves forward
                // past events that end at or before startDate.
                startIndex = sortedEventsList.SortedListGetFirstLessOrEqualStartTimeBased(startDate.Value);

                if (startIndex < 0)
                {
                    startIndex = 0;
                }

                // After this loop, startIndex is the first event that ends after startDate. It can
                // equal Count, and then the count below becomes zero or less.
                while (startIndex < sortedEventsList.Count
                       && sortedEventsList[startIndex].EndTime <= startDate)
                {
                    startIndex++;
                }
            }

            if (endDate != null)
            {
                // Moves backward from the first event starting at or after endDate, so endIndex
                // ends on the last event that starts before endDate.
                endIndex = sortedEventsList.SortedListGetFirstGreatOrEqualStartTimeBased(endDate.Value);

                if (endIndex < 0)
                {
                    endIndex = sortedEventsList.Count - 1;
                }

                while (endIndex >= 0 && sortedEventsList[endIndex].StartTime >= endDate)
                {
                    endIndex--;
                }
            }

            // Events are returned uncut. An event is included if it overlaps the window even
            // partly, despite the summary's "completely".
            var count = endIndex - startIndex + 1;

            if (count <= 0)
            {
                return new List<T>();
            }

            // GetRange returns a new list, but it holds the same event instances as the input.
            return sortedEventsList.GetRange(startIndex, count);
        }

        public static List<T> SortedListGetEventsBetweenNotCutted<T>(this List<T> sortedEventsList, DateTime? startDate, DateTime? endDate) where T : BaseEvent
        {
            var end = new GreaterOrEqual();
            var result = new List<T>();
            var startIndex = 0;
            if (startDate != null)
            {
                startIndex = sortedEventsList.SortedListGetFirstGreatOrEqualStartTimeBased(startDate.Value);
            }

            if (startIndex < 0)
            {
                return result;
            }

            // Steps back one index so that an event starting before startDate but ending after it
            // is also looked at.
            if (startIndex > 0 && sortedEventsList[startIndex - 1].EndTime > startDate)
            {
                startIndex--;
            }

            int count = sortedEventsList.Count();
            for (int i = startIndex; i < count; i++)
            {
                var baseEvent = sortedEventsList[i];
                var checkTime = baseEvent.StartTime;
                var endTime = checkTime;
                if (startDate != null)
                {
                    // Any event starting before startDate is skipped by this check unless it
                    // still runs past startDate, like the one stepped back to above.
                    if (checkTime < startDate && baseEvent.EndTime <= startDate)
                    {
                        continue;
                    }
                }

                // The end time checked is the start time, and the comparison is ">=", so events
                // starting at or after endDate are excluded.
                if (endDate != null && end.Compare(endTime, endDate.Value))
                {
                    break;
                }

                result.Add(baseEvent);
            }

            return result;
        }

        /// <summary>
        /// The get events between start and end
        /// from the list which is sorted by start time.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startDate">
        /// The start date.
        /// </param>
        /// <param name="endDate">
        /// The end date which is not included in result.
        /// </param>
        /// <param name="searchMode">
        /// The search mode.
        /// </param>
        /// <param name="endTimeComparator">
        /// The end Time Comparator.
        /// </param>
        /// <typeparam name="T">
        /// The type all events.
        /// </typeparam>
        /// <returns>
        /// The events between start and end.
        /// </returns>
        private static List<T> SortedListGetEventsBetweenGeneral<T>(
            this List<T> sortedEventsList,
            DateTime? startDate,
            DateTime? endDate,
            SearchMode searchMode,
            ITimeComparator endTimeComparator) where T : BaseEvent
        {
            var result = new List<T>();
            var startIndex = 0;
            if (startDate != null)
            {
                // A null startDate starts the scan at index 0. Otherwise, when no event starts at
                // or after startDate, the result is empty.
                startIndex = sortedEventsList.SortedListGetFirstGreatOrEqualStartTimeBased(startDate.Value);
            }

            if (startIndex < 0)
            {
                return result;
            }

            var count = sortedEventsList.Count();
            for (var i = startIndex; i < count; i++)
            {
                var baseEvent = sortedEventsList[i];
                var checkTime = baseEvent.StartTime;
                // In StartTimeBased mode an event's start is compared against endDate. In any
                // other mode its EndTime is compared.
                var endTime = searchMode == SearchMode.StartTimeBased ? checkTime : baseEvent.EndTime;
                if (startDate != null)
                {
                    if (checkTime < startDate)
                    {
                        continue;
                    }
                }

                if (endDate != null && endTimeComparator.Compare(endTime, endDate.Value))
                {
                    break;
                }

                result.Add(baseEvent);
            }

            return result;
        }

        /// <summary>
        /// The get event with greater or equal start time.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startDate">
        /// The start date.
        /// </param>
        /// <typeparam name="T">
        /// The base event
        /// </typeparam>
        /// <returns>
        /// The events between start and end.
        /// </returns>
        public static List<T> SortedListGetEventsGreatOrEqualStartTimeBased<T>(this List<T> sortedEventsList, DateTime startDate) where T : BaseEvent
        {
            var result = new List<T>();
            var startIndex = sortedEventsList.SortedListGetFirstGreatOrEqualStartTimeBased(startDate);

            if (startIndex < 0)
            {
                return result;
            }

            // Copies the tail of the list starting at the first event whose start is at or after
            // startDate. The events themselves are shared with the input list.
            var countToCopy = sortedEventsList.Count - startIndex;

            if (countToCopy <= 0)
            {
                return result;
            }

            var temp = new T[countToCopy];

            sortedEventsList.CopyTo(startIndex, temp, 0, countToCopy);

            result.AddRange(temp);
            return result;
        }

        /// <summary>
        /// The sorted list get first greater or equal event index.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <typeparam name="T">
        /// The type of event.
        /// </typeparam>
        /// <returns>
        /// The first greater or equal event index.
        /// </returns>
        public static int SortedListGetFirstGreatOrEqualStartTimeBased<T>(this List<T> sortedEventsList, DateTime startTime) where T : BaseEvent
        {
            // Binary search on StartTime. It needs the list to be sorted by StartTime in ascending
            // order, and it returns -1 when every start is earlier than startTime.
            var low = 0;
            int middle = 0;
            var high = sortedEventsList.Count - 1;

            while (low <= high)
            {
                middle = low + (high - low) / 2;
                // With duplicate start times, an exact match steps back to the first of the equal
                // indices.
                if (startTime == sortedEventsList[middle].StartTime)
                {
                    while (middle > 0 && sortedEventsList[middle - 1].StartTime == startTime)
                    {
                        middle--;
                    }

                    return middle;
                }

                if (startTime < sortedEventsList[middle].StartTime)
                {
                    high = middle - 1;
                }
                else
                {
                    low = middle + 1;
                }
            }

            // When there is no exact match, the candidate is the last probed middle or the index
            // right after it. Example: starts of 1, 3 and 5 with a target of 4 give index 2.
            if (middle < sortedEventsList.Count)
            {
                if (startTime <= sortedEventsList[middle].StartTime)
                {
                    return middle;
                }

                middle++;
                if (middle < sortedEventsList.Count && startTime <= sortedEventsList[middle].StartTime)
                {
                    return middle;
                }
            }

            return -1;
        }

        /// <summary>
        /// The sorted list get first greater or equal event index.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <typeparam name="T">
        /// The type of event.
        /// </typeparam>
        /// <returns>
        /// The first greater or equal event index.
        /// </returns>
        public static int SortedListGetFirstGreatOrEqualEndTimeBased<T>(this List<T> sortedEventsList, DateTime startTime) where T : BaseEvent
        {
            // Same search as above but on EndTime. The list must be sorted ascending by EndTime
            // for the result to be correct.
            var low = 0;
            int middle = 0;
            var high = sortedEventsList.Count - 1;

            while (low <= high)
            {
                middle = low + (high - low) / 2;
                if (startTime == sortedEventsList[middle].EndTime)
                {
                    return middle;
                }

                if (startTime < sortedEventsList[middle].EndTime)
                {
                    high = middle - 1;
                }
                else
                {
                    low = middle + 1;
                }
            }

            if (middle < sortedEventsList.Count)
            {
                if (startTime <= sortedEventsList[middle].EndTime)
                {
                    return middle;
                }

                middle++;
                if (middle < sortedEventsList.Count && startTime <= sortedEventsList[middle].EndTime)
                {
                    return middle;
                }
            }

            return -1;
        }

        /// <summary>
        /// The sorted list get first less event index.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <returns>
        /// The first less event index.
        /// </returns>
        public static int SortedListGetFirstLessStartTimeBased<T>(this List<T> sortedEventsList, DateTime startTime) where T : BaseEvent
        {
            // If every event starts before startTime, the last index is returned. If none does,
            // the result is -1.
            var greater = sortedEventsList.SortedListGetFirstGreatOrEqualStartTimeBased(startTime);
            if (greater < 0)
            {
                return sortedEventsList.Count - 1;
            }

            for (var i = greater - 1; i > -1; i--)
            {
                if (sortedEventsList[i].StartTime < startTime)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// The sorted list get first less or equal event index.
        /// </summary>
        /// <param name="sortedEventsList">
        /// The sorted events list.
        /// </param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <returns>
        /// The first less or equal event index.
        /// </returns>
        public static int SortedListGetFirstLessOrEqualStartTimeBased<T>(this List<T> sortedEventsList, DateTime startTime) where T : BaseEvent
        {
            var greater = sortedEventsList.SortedListGetFirstGreatOrEqualStartTimeBased(startTime);
            if (greater < 0)
            {
                return sortedEventsList.Count - 1;
            }

            // Starting from index "greater" lets an event whose start equals startTime count as
            // "less or equal".
            for (var i = greater; i > -1; i--)
            {
                if (sortedEventsList[i].StartTime <= startTime)
                {
                    return i;
                }
            }

            return -1;
        }

        public static bool IsIncludedWithinRange<T>(this T baseEvent, DateTime startTime, DateTime endTime) where T : BaseEvent
        {
            // Both bounds are inclusive, so an event that exactly fills the range counts as
            // included.
            return ((baseEvent.StartTime >= startTime) && (baseEvent.EndTime <= endTime));
        }

        private interface ITimeComparator
        {
            bool Compare(DateTime first, DateTime second);
        }

        private class GreaterOrEqual : ITimeComparator
        {
            public bool Compare(DateTime first, DateTime second)
            {
                return first >= second;
            }
        }

        private class GreaterThen : ITimeComparator
        {
            public bool Compare(DateTime first, DateTime second)
            {
                return first > second;
            }
        }
    }
}
