/*
 * Inserts events into an existing list at a computed position rather than appending: by start time
 * through a lookup helper, or by duration through a linear scan. The list overloads insert the
 * items one at a time, in their enumeration order.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Extensions
{
    public static class SortedListExtension
    {
        public static void AddItemKeepOrder<T>(this List<T> sortedList, T item) where T : BaseEvent
        {
            var index = sortedList.SortedListGetFirstGreatOrEqualStartTimeBased(item.StartTime);
            // A negative index means the helper found no position, so the item is appended at the
            // end.
            if (index < 0)
            {
                sortedList.Add(item);
                return;
            }
            sortedList.Insert(index, item);
        }

        public static void AddItemKeepOrder<T>(this List<T> sortedList, List<T> items) where T : BaseEvent
        {
            foreach (var item in items)
            {
                AddItemKeepOrder(sortedList, item);
            }
        }

        public static void AddItemKeepDurationOrder<T>(this List<T> sortedListDesc, T item) where T : BaseEvent
        {
            // The new item goes before the first element whose Duration is at least its own. For
            // example, with durations 2, 4, 6 and a new item of 4, the index is 1, so the new item
            // lands ahead of the existing 4.
            var index = sortedListDesc.FindIndex(x => x.Duration >= item.Duration);
            if (index < 0)
            {
                sortedListDesc.Add(item);
                return;
            }
            sortedListDesc.Insert(index, item);
        }

        public static void AddItemKeepDurationOrder<T>(this List<T> sortedList, List<T> items) where T : BaseEvent
        {
            foreach (var item in items)
            {
                AddItemKeepDurationOrder(sortedList, item);
            }
        }

    }
}
