/*
 * Merges two sets of driver-card activities with driver-specific rules layered over the shared
 * steps in BaseEventMerge. Before merging, NoData records on one card that start exactly where a
 * manual entry starts on the other card take on that entry's content. Inside the merge, an
 * open-ended last activity is dropped when the other card has real activity around its start. An
 * extra NoData record is also added for an open-ended imported activity that is out of order.
 * Items matched by these steps are added to the changed list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Helpers
{
    public static class DriverActivityMerge
    {
        /// <summary>
        /// The manual-entry matching runs on the caller's objects before the merge, so the later
        /// comparer and ordering steps see the updated content.
        /// </summary>
        public static MergeResult<T> Merge<T>(
            ICollection<T> first, ICollection<T> second)
            where T : RelatedDriverActivity, new()
        {

            List<T> entrysToCheck = new List<T>();
            // if both drivercards have activities find and changed noData to manual Entry

            if (first != null && second != null)
            {
                // Lists are built only when both sides exist; if either is null, the matching step
                // is skipped.
                var firstManualEntrys = first.Where(i => i.ManualEntry).OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
                var secondManualEntrys = second.Where(i => i.ManualEntry).OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
                var firstNoData = first.Where(i => i.Type == DriverActivity.ActivityTypes.NoData).OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
                var secondNoData =
                    second.Where(i => i.Type == DriverActivity.ActivityTypes.NoData).OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
                // Only the elements changed on the first side are kept for the changed list; the
                // second call edits the second side's NoData records in place.
                entrysToCheck = FindAndChangeCorrespondingNoDataActivitiesToManualEntry(firstNoData, secondManualEntrys);
                FindAndChangeCorrespondingNoDataActivitiesToManualEntry(secondNoData, firstManualEntrys);

            }


          var mergeRes = Merge(first,
                second,
                new DriverActivityMergeComparer(),
                new DriverActivityMergeOrderMethod<T>());

            // ChangedElements is null only when both inputs were null, in which case entrysToCheck
            // is already empty.
            if (entrysToCheck.Any() && mergeRes.ChangedElements != null)
            {
                foreach (var entryChanged in entrysToCheck)
                {
                    // Uses the element's own Equals so that an item already reported by the
                    // end-time step is not added a second time.
                    if (!mergeRes.ChangedElements.Any(i => i.Equals(entryChanged)))
                    {
                        mergeRes.ChangedElements.Add(entryChanged);
                    }
                }
            }

            return mergeRes;



        }


        /// <summary>
        /// Same sequence as BaseEventMerge.Merge, with junk removal before the Except step and an
        /// extra out-of-order fix after the two seam fixes.
        /// </summary>
        private static MergeResult<T> Merge<T>(ICollection<T> first,
            ICollection<T> second,
            IEqualityComparer<T> comparer,
            IMergeOrderMethod<T> orderMethod)
            where T : RelatedDriverActivity, new()
        {
            if (first == null && second == null)
                return new MergeResult<T>();

            var firstSorted = first != null ? first.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList() : new List<T>();
            var secondSorted = second != null ? second.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList() : new List<T>();

            // Runs on the sorted copies, so removal does not touch the caller's collections. The
            // existing side is cleaned first, and the imported side is then checked against the
            // cleaned list.
            var junkActivities = ClearJunkActivities(firstSorted, secondSorted);
            // Only junk removed from the existing side is reported as changed; the imported side's
            // result is not kept.
            ClearJunkActivities(secondSorted, firstSorted);

            var mergedResult = secondSorted.Except(firstSorted, comparer).OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            BaseEventMerge.FixInfiniteActivityForOldDriverCard(firstSorted, secondSorted, mergedResult);
            BaseEventMerge.FixInfiniteActivityForNewDriverCard(firstSorted, secondSorted, mergedResult);
            // This runs after the two seam fixes, and only when new items exist, so it adds to
            // what they left in mergedResult.
            FixInfiniteActivityForOldDriverCardInWrongOrder(firstSorted, secondSorted, mergedResult);

            firstSorted.AddRange(mergedResult);

            var mergedOrdered = orderMethod.OdredCollection(firstSorted);

            var repairDrivetimeActivities = BaseEventMerge.FixLongDrivingActivities(mergedOrdered);
            if (repairDrivetimeActivities.Any())
            {
                mergedOrdered.AddRange(repairDrivetimeActivities);
                mergedResult.AddRange(repairDrivetimeActivities);

                mergedOrdered = mergedOrdered.OrderBy(x => x.StartTime).ThenBy(x => x.EndTime).ToList();
                mergedResult = mergedResult.OrderBy(x => x.StartTime).ThenBy(x => x.EndTime).ToList();
            }

            var changedActivities = BaseEventMerge.RenewActivityEndTime(mergedOrdered, mergedResult);

            // Removed junk items are reported as changed, with their end time already collapsed to
            // their start.
            changedActivities.AddRange(junkActivities);


            return new MergeResult<T>
            {
                MergedElements = mergedOrdered,
                NewAddElements = mergedResult,
                ChangedElements = changedActivities
            };
        }

        /// <summary>
        /// Takes the last activity of a sorted list; if it is open-ended (EndTime equals
        /// DateTime.MaxValue), it may be removed. It is removed from the list and returned when the
        /// other list has non-NoData activity starting both at or before and at or after it.
        /// </summary>
        private static List<T> ClearJunkActivities<T>(ICollection<T> currentActivities, ICollection<T> newActivities) where T : RelatedDriverActivity, new()
        {
            List<T> removedJunkActivities = new List<T>();

            var junkActivity = currentActivities.LastOrDefault();

            // A finite end means the last activity is closed, so there is nothing to clear.
            if (junkActivity == null || junkActivity.EndTime < DateTime.MaxValue)
            {
                return new List<T>();
            }


            // The other list is assumed sorted, so these are its earliest and latest real
            // (non-NoData) activities.
            var firstWorkActivity =
                newActivities.FirstOrDefault(x => !(x.Type == DriverActivity.ActivityTypes.NoData));
            var lastWorkActivity =
                newActivities.LastOrDefault(x => !(x.Type == DriverActivity.ActivityTypes.NoData));
            if (firstWorkActivity == null || lastWorkActivity == null)
            {
                return new List<T>();
            }

            // An activity on the other side with exactly the same start keeps the item, since the
            // comparer can match the two instead.
            if (firstWorkActivity.StartTime <= junkActivity.StartTime &&
                lastWorkActivity.StartTime >= junkActivity.StartTime &&
                newActivities.All(x => x.StartTime != junkActivity.StartTime))
            {
                currentActivities.Remove(junkActivity);
                removedJunkActivities.Add(junkActivity);
                // Collapsing the end to the start marks the item as zero-length for callers that
                // store the changed list.
                junkActivity.EndTime = junkActivity.StartTime;
            }

            return removedJunkActivities;

        }


        /// <summary>
        /// Adds an open-ended NoData record starting one minute after the last imported activity,
        /// when that activity is open-ended, is not NoData, and starts before the last existing
        /// activity.
        /// </summary>
        private static void FixInfiniteActivityForOldDriverCardInWrongOrder<T>(List<T> existingActivities, List<T> importedActivities,
            List<T> newlyAddedActivities)
            where T : RelatedDriverActivity, new()
        {
            // Unlike the seam fixes, this needs at least one new item but does not compare
            // ActivityId counts.
            if (!existingActivities.Any() || !importedActivities.Any() || !newlyAddedActivities.Any())
                return;
            var lastActivityFromImportedActivities = importedActivities.Last();
            var lastActivityFromCurrentCard = existingActivities.Last();
            var index = existingActivities.SortedListGetFirstLessOrEqualStartTimeBased(lastActivityFromImportedActivities.StartTime);
            // Because && binds tighter than ||, the first group skips when the existing activity
            // at the index found is real and overlaps the imported start (only checked for index >
            // 0). The second group skips unless the imported last item is an open-ended real
            // activity starting before the existing last one.
            if (index > 0 && existingActivities[index].Type != DriverActivity.ActivityTypes.NoData &&
                (
                    existingActivities[index].StartTime == lastActivityFromImportedActivities.StartTime ||
                    existingActivities[index].EndTime > lastActivityFromImportedActivities.StartTime
                 )
                ||
                (lastActivityFromCurrentCard.StartTime <= lastActivityFromImportedActivities.StartTime ||
                 lastActivityFromImportedActivities.EndTime < DateTime.MaxValue ||
                 lastActivityFromImportedActivities.Type == DriverActivity.ActivityTypes.NoData))
                return;

            // Example: an open-ended Driving item at 06:00 on the imported card, with the existing
            // card ending at 09:00, gives NoData from 06:01 to DateTime.MaxValue.
            // RenewActivityEndTime later trims that end to the next start.
            var generatedFromImported = DriverActivityCreator.CreateNoDataBasedOnActivity<T>(lastActivityFromImportedActivities);
            generatedFromImported.StartTime = lastActivityFromImportedActivities.StartTime.AddMinutes(1);
            generatedFromImported.EndTime = lastActivityFromImportedActivities.EndTime;
            newlyAddedActivities.Add(generatedFromImported);
        }

        /// <summary>
        /// Changes the NoData objects in place, so the change also reaches the collection they came
        /// from, and returns those changed.
        /// </summary>
        private static List<T> FindAndChangeCorrespondingNoDataActivitiesToManualEntry<T>(ICollection<T> noDataActivities,
            List<T> manualEntryActivities)
            where T : RelatedDriverActivity
        {
            List<T> addActivities = new List<T>();
            var noDatas = noDataActivities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
            foreach (var item in manualEntryActivities)
            {
                // Only the NoData record at the index returned for the entry's start is checked;
                // other NoData records are never looked at.
                var index = noDatas.SortedListGetFirstGreatOrEqualStartTimeBased(item.StartTime);
                if (index >= 0)
                {
                    var element = noDatas[index];
                    // Requires an exact start match, and skips NoData records already flagged as
                    // manual, so a record is not overwritten twice.
                    if (element.StartTime == item.StartTime && element.ManualEntry == false)
                    {
                        element.CopyContent(item,true);
                        addActivities.Add(element);
                    }
                }
            }

            return addActivities;
        }

        /// <summary>
        /// Orders by start and end, then reorders within each minute using
        /// OrderByNoDataAsFirstActivityInTheMinute. It returns a List because the merge appends to
        /// the result and changes it afterwards.
        /// </summary>
        public class DriverActivityMergeOrderMethod<T> : IMergeOrderMethod<T>
            where T : RelatedDriverActivity
        {
            public List<T> OdredCollection(IEnumerable<T> toOrderCollection)
            {
                return new List<T>(toOrderCollection
                    .OrderBy(i => i.StartTime)
                    .ThenBy(i => i.EndTime)
                    ).OrderByNoDataAsFirstActivityInTheMinute();
            }
        }
    }

    /// <summary>
    /// Two activities match when they share start time and type, regardless of end time. This is
    /// what lets an imported activity with a different end be treated as already present.
    /// </summary>
    public class DriverActivityMergeComparer : IEqualityComparer<DriverActivity>
    {
        public bool Equals(DriverActivity x, DriverActivity y)
        {
            return x.StartTime == y.StartTime && x.Type == y.Type;
        }

        public int GetHashCode(DriverActivity obj)
        {
            // Hashing on start alone stays consistent with Equals, since equal items always share
            // a start.
            return obj.StartTime.GetHashCode();
        }
    }
}
