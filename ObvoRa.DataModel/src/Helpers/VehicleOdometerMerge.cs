/*
 * Merges two collections of vehicle odometer values and reports which entries were added and which
 * carry a higher midnight odometer reading. Both inputs are ordered by insertion and then
 * withdrawal odometer values. Entries of the second with no match in the first are appended, and
 * the combined list goes to an ordering step. Matching throughout uses
 * VehicleOdometerValueMergeComparer, keyed on card insertion date, midnight date and vehicle
 * identification.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Helpers
{
    public class VehicleOdometerMerge
    {
        public static MergeResult<T> Merge<T>(ICollection<T> first, ICollection<T> second) where T : VehicleOdometerValue
        {
            if (first == null && second == null)
            {
                return new MergeResult<T>();
            }
            List<T> firstOrdered = first?.OrderBy(i => i.OdometerInsertionValue).ThenBy(i => i.OdometerWithdrawalValue).ToList()
                ?? new List<T>();


            List<T> secondOrdered = second?.OrderBy(i => i.OdometerInsertionValue).ThenBy(i => i.OdometerWithdrawalValue).ToList()
                ?? new List<T>();

            VehicleOdometerValueMergeComparer comparer = new VehicleOdometerValueMergeComparer();

            List<T> newAddedElements = secondOrdered.Except<T>(firstOrdered, comparer)
                .OrderBy(i => i.OdometerInsertionValue).ThenBy(i => i.OdometerWithdrawalValue)
                .ToList();

            firstOrdered.AddRange(newAddedElements);

            VehicleOdometerMergeOrderMethod orderMethod = new VehicleOdometerMergeOrderMethod();

            List<T> mergedElements = orderMethod.OrdedCollection(firstOrdered);

            List<T> changedElements = new List<T>();

            // Indexes the combined list, including the elements just appended, by the merge
            // comparer's key so each second-input entry can find its counterpart.
            Dictionary<VehicleOdometerValue, T> firstElementsIndex = firstOrdered.ToDictionarySafe(x => (VehicleOdometerValue)x, y => y, new VehicleOdometerValueMergeComparer());

            foreach (T modifiedItem in secondOrdered)
            {
                if (firstElementsIndex.ContainsKey(modifiedItem)
                    && modifiedItem.OdometerMidnightValue > firstElementsIndex[modifiedItem].OdometerMidnightValue)
                {
                    // The changed entry takes over the stored entry's Id, so callers can update
                    // the existing record; several second-input entries can therefore share one
                    // Id.
                    modifiedItem.Id = firstElementsIndex[modifiedItem].Id;
                    T oldElement = changedElements.FirstOrDefault(x => x.Id == modifiedItem.Id);
                    // Keeps at most one change per Id. A kept candidate with a withdrawal date
                    // survives when the new one has none or an earlier one; otherwise it is
                    // replaced. For example, a kept candidate at 10:00 is replaced by a new one at
                    // 12:00, but stays against a new one at 08:00. A kept candidate with no
                    // withdrawal date is always replaced.
                    if (oldElement != null)
                    {
                        if (oldElement.CardWithdrawalDate != null)
                        {

                            if (modifiedItem.CardWithdrawalDate == null)
                            {
                                continue;
                            }
                            if (oldElement.CardWithdrawalDate > modifiedItem.CardWithdrawalDate)
                            {
                                continue;
                            }
                        }
                        changedElements.Remove(oldElement);
                    }
                    changedElements.Add(modifiedItem);
                }
            }

            return new MergeResult<T> { MergedElements = mergedElements, NewAddElements = newAddedElements, ChangedElements = changedElements };
        }
    }

    /// <summary>
    /// Events match on begin time, end time and vehicle identification; the hash sums the same
    /// three fields, so it agrees with Equals.
    /// </summary>
    public class VehicleEventMergeComparer : IEqualityComparer<VehicleEvent>
    {
        public bool Equals(VehicleEvent x, VehicleEvent y)
        {
            return x.BeginTime == y.BeginTime && x.EndTime == y.EndTime && x.VehicleIdentificationId == y.VehicleIdentificationId;
        }

        public int GetHashCode(VehicleEvent obj)
        {
            return obj.BeginTime.GetHashCode() + obj.EndTime.GetHashCode() + obj.VehicleIdentificationId.GetHashCode();
        }
    }

    public class VehicleOdometerValueMergeComparer : IEqualityComparer<VehicleOdometerValue>
    {
        public bool Equals(VehicleOdometerValue x, VehicleOdometerValue y)
        {
            return x.CardInsertionDate == y.CardInsertionDate && x.MidnightDate == y.MidnightDate && x.VehicleIdentificationId == y.VehicleIdentificationId;
        }

        public int GetHashCode(VehicleOdometerValue obj)
        {
            return obj.CardInsertionDate.GetHashCode() + obj.MidnightDate.GetHashCode() + obj.VehicleIdentificationId.GetHashCode();
        }
    }
}
