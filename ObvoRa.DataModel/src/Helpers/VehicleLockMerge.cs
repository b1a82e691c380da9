using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Helpers
{
    public static class VehicleLockMerge
    {
        /// <summary>
        /// Locks match by begin time and vehicle. An incoming lock without a stored counterpart is
        /// new; one whose end time differs from the stored lock takes the stored Id, replaces it in
        /// the merged list and is reported as changed.
        /// </summary>
        public static MergeResult<T> Merge<T>(ICollection<T> first, ICollection<T> second) where T : VehicleLock
        {
            if (first == null && second == null)
            {
                return new MergeResult<T>();
            }

            List<T> firstOrdered = first?.OrderBy(i => i.LockBeginTime).ThenBy(i => i.LockEndTime).ToList() ?? new List<T>();
            List<T> secondOrdered = second?.OrderBy(i => i.LockBeginTime).ThenBy(i => i.LockEndTime).ToList() ?? new List<T>();

            VehicleLockMergeComparer comparer = new VehicleLockMergeComparer();
            List<T> newAddedElements = secondOrdered.Except<T>(firstOrdered, comparer).ToList();

            List<T> changedElements = new List<T>();
            for (int i = 0; i < firstOrdered.Count; i++)
            {
                T modifiedItem = secondOrdered.FirstOrDefault(x => comparer.Equals(x, firstOrdered[i]));
                if (modifiedItem != null && modifiedItem.LockEndTime != firstOrdered[i].LockEndTime)
                {
                    modifiedItem.Id = firstOrdered[i].Id;
                    changedElements.Add(modifiedItem);
                    firstOrdered[i] = modifiedItem;
                }
            }

            firstOrdered.AddRange(newAddedElements);
            List<T> mergedElements = firstOrdered.OrderBy(i => i.LockBeginTime).ThenBy(i => i.LockEndTime).ToList();

            return new MergeResult<T> { MergedElements = mergedElements, NewAddElements = newAddedElements, ChangedElements = changedElements };
        }
    }
}
