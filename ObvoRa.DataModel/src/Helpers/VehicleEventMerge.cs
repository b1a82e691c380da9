/*
 * Merges two collections of vehicle events into one list sorted by begin time and then end time.
 * From the second collection it adds only the events that VehicleEventMergeComparer finds absent
 * from the first, and it reports which events were added.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Helpers
{
    public class VehicleEventMerge
    {
        public static MergeResult<T> Merge<T>(ICollection<T> first, ICollection<T> second)
            where T : VehicleEvent
        {
            // When both inputs are null, the result is a default-constructed MergeResult, and
            // MergedElements and NewAddElements are not assigned here.
            if (first == null && second == null)
            {
                return new MergeResult<T>();
            }

            // ToList builds a new list, so the AddRange further down leaves the caller's
            // collection unchanged; a null input becomes an empty list.
            List<T> sortedFirst = first?.OrderBy(i => i.BeginTime).ThenBy(i => i.EndTime).ToList();
            if (sortedFirst == null)
            {
                sortedFirst = new List<T>();
            }

            List<T> sortedSecond = second?.OrderBy(i => i.BeginTime).ThenBy(i => i.EndTime).ToList();
            if (sortedSecond == null)
            {
                sortedSecond = new List<T>();
            }

            VehicleEventMergeComparer vehicleEventMergeComparer = new VehicleEventMergeComparer();
            // Except yields only distinct items, so duplicates inside the second collection
            // collapse to one, and any item equal to an element of the first collection is
            // dropped.
            List<T> newElements = sortedSecond
                .Except<T>(sortedFirst, vehicleEventMergeComparer)
                .OrderBy(i => i.BeginTime)
                .ThenBy(i => i.EndTime)
                .ToList();


            List<T> mergeResultElementsList = sortedFirst;

            mergeResultElementsList.AddRange(newElements);


            VehicleEventMergeOrderMethod orderMethod = new VehicleEventMergeOrderMethod();

            List<T> mergedElements = orderMethod.OrdedCollection(mergeResultElementsList);

            // ChangedElements is always null, because events matched as equal are not compared any
            // further.
            return new MergeResult<T>
            {
                MergedElements = mergedElements,
                NewAddElements = newElements,
                ChangedElements = null
            };
        }
    }
}
