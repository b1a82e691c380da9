/*
 * Merges stored and newly read driver card insertion/withdrawal records. Records from the second
 * collection that have no match in the first under the insertion comparer are appended, and the
 * combined list is sorted again by start and end time. Stored records are never replaced, so
 * ChangedElements is null.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Helpers
{
    public class DriverCardInsertionMerge
    {
        public static MergeResult<DriverCardInsertionWithdrawal> Merge(
            ICollection<DriverCardInsertionWithdrawal> first,
            ICollection<DriverCardInsertionWithdrawal> second)
        {

            if (first == null && second == null)
            {
                return new MergeResult<DriverCardInsertionWithdrawal>();
            }

            // A null side is treated as empty, and ToList copies, so the caller's collections are
            // not modified.
            var firstToUse = first != null ? first.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList() : new List<DriverCardInsertionWithdrawal>();
            var secondToUse = second == null ? new List<DriverCardInsertionWithdrawal>() : second.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            var comparer = new DriverCardInsertionWithdrawalMergeComparer();
            // Except returns a distinct set, so duplicates within the second collection collapse
            // to one entry.
            var newAddElements = secondToUse.Except(firstToUse, comparer).OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();



            firstToUse.AddRange(newAddElements);

            var ordeMethod = new BaseEventMergeOrderMethod<DriverCardInsertionWithdrawal>();
            var listOfMerged = ordeMethod.OdredCollection(firstToUse);

            return new MergeResult<DriverCardInsertionWithdrawal>
            {
                MergedElements = listOfMerged,
                NewAddElements = newAddElements,
                ChangedElements = null
            };
        }
    }
}
