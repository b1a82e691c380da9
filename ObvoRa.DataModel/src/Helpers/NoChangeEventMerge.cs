/*
 * Add-only merge for any BaseEvent type. Events from the second collection with no match in the
 * first under BaseEventMergeComparer are added, existing events are kept unchanged, and the
 * combined list is sorted by start time and then end time.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Helpers
{
    public class NoChangeEventMerge
    {
        public static MergeResult<T> Merge<T>(
            ICollection<T> first,
            ICollection<T> second)
            where T : BaseEvent
        {

            // An empty result is returned only when both sides are null; a single null side counts
            // as an empty list.
            if (first == null && second == null)
            {
                return new MergeResult<T>();
            }

            var firstToUse = first != null ? first.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList() : new List<T>();
            var secondToUse = second == null ? new List<T>() : second.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            var comparer = new BaseEventMergeComparer();
            var newAddElements = secondToUse.Except<T>(firstToUse, comparer).OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();



            firstToUse.AddRange(newAddElements);

            var ordeMethod = new BaseEventMergeOrderMethod<T>();
            var listOfMerged = ordeMethod.OdredCollection(firstToUse);

            return new MergeResult<T>
            {
                MergedElements = listOfMerged,
                NewAddElements = newAddElements,
                ChangedElements = null
            };
        }
    }
}
