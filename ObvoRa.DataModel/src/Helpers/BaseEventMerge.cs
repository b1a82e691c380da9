/*
 * Merges an existing sequence of activities (first) with an imported one (second) and reports what
 * was added and what was changed. Imported items that the comparer finds no match for in the
 * existing list become the new elements. Then the helpers run in a fixed order: gap-filling NoData
 * records are added at the seam between the two sets, the union is ordered, NoData records are
 * added after short driving blocks followed by long gaps, and finally each item's end time is
 * reset to the next item's start.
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

namespace ObvoRa.DataModel.Helpers
{
    public static class BaseEventMerge
    {
        /// <summary>
        /// Same merge with the default comparer and order method; the two-list form below does all
        /// the work.
        /// </summary>
        public static MergeResult<T> Merge<T>(ICollection<T> first, ICollection<T> second)
            where T : RelatedDriverActivity, new()
        {
            return Merge<T>(first,
                second,
                new BaseEventMergeComparer(),
                new BaseEventMergeOrderMethod<T>());
        }

        /// <summary>
        /// Both lists hold the same object references the caller passed in, so end times changed
        /// here are visible on the caller's objects.
        /// </summary>
        public static MergeResult<T> Merge<T>(ICollection<T> first,
            ICollection<T> second,
            IEqualityComparer<T> comparer,
            IMergeOrderMethod<T> orderMethod)
            where T : RelatedDriverActivity, new()
        {
            // Only both-null gives an empty result with all three lists null; a single null side
            // is treated as an empty list.
            if (first == null && second == null)
                return new MergeResult<T>();

            var firstSorted = first != null ? first.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList() : new List<T>();
            var secondSorted = second != null ? second.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList() : new List<T>();

            // Except also removes duplicates within the imported list, so imported items that the
            // comparer treats as equal collapse to one new element.
            var mergedResult = secondSorted.Except(firstSorted, comparer).OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            // Both fixes check how many entries in mergedResult have an ActivityId of 0, so they
            // must run before any other item is added to it.
            FixInfiniteActivityForOldDriverCard(firstSorted, secondSorted, mergedResult);
            FixInfiniteActivityForNewDriverCard(firstSorted, secondSorted, mergedResult);

            // New items are appended to the sorted copy of the existing list, and the order method
            // then produces the combined order.
            firstSorted.AddRange(mergedResult);

            var mergedOrdered = orderMethod.OdredCollection(firstSorted);

            var repairDrivetimeActivities = FixLongDrivingActivities(mergedOrdered);
            if (repairDrivetimeActivities.Any())
            {
                mergedOrdered.AddRange(repairDrivetimeActivities);
                mergedResult.AddRange(repairDrivetimeActivities);

                // Both lists are sorted again because the NoData repair records were appended
                // after the ordering step.
                mergedOrdered = mergedOrdered.OrderBy(x => x.StartTime).ThenBy(x => x.EndTime).ToList();
                mergedResult = mergedResult.OrderBy(x => x.StartTime).ThenBy(x => x.EndTime).ToList();
            }

            // This must run last, on the final order, because each end time is taken from the
            // start of the following item.
            var changedActivities = RenewActivityEndTime(mergedOrdered, mergedResult);

            return new MergeResult<T>
            {
                MergedElements = mergedOrdered,
                NewAddElements = mergedResult,
                ChangedElements = changedActivities
            };
        }

        /// <summary>
        /// Handles imported activities that all start after the existing ones: it bridges from the
        /// last existing activity to the first imported one with a NoData record.
        /// </summary>
        public static void FixInfiniteActivityForOldDriverCard<T>(List<T> existingActivities, List<T> importedActivities,
            List<T> newlyAddedActivities)
            where T : RelatedDriverActivity, new()
        {
            // The run goes on only when the number of new items with ActivityId 0 equals the
            // number of imported items.
            if (!existingActivities.Any() || !importedActivities.Any() ||
                newlyAddedActivities.Count(x => x.ActivityId == 0) != importedActivities.Count)
                return;

            var lastExistingActivity = existingActivities.Last();
            var firstImportedActivity = importedActivities.First();
            // Skips when the imported data does not start later than the last existing item, or
            // when that item is already NoData.
            if (lastExistingActivity.StartTime >= firstImportedActivity.StartTime ||
                lastExistingActivity.Type == DriverActivity.ActivityTypes.NoData)
                return;

            var generatedNoData = DriverActivityCreator.CreateNoDataBasedOnActivity<T>(lastExistingActivity);
            // The gap starts at the activity's limit when it has a finite one; otherwise one
            // minute after its start. For example, a start of 08:00 with no limit and an imported
            // start of 10:00 gives NoData from 08:01 to 10:00.
            generatedNoData.StartTime = lastExistingActivity.GetMaxActivityLimit() < DateTime.MaxValue
                ? lastExistingActivity.GetMaxActivityLimit()
                : lastExistingActivity.StartTime.AddMinutes(1);
            generatedNoData.EndTime = firstImportedActivity.StartTime;
            // With an imported start of 08:01 in that example, the interval would be empty, so
            // nothing is added.
            if (generatedNoData.StartTime >= generatedNoData.EndTime)
                return;

            // The record is inserted at the front of the new items, ahead of the imported ones.
            newlyAddedActivities.Insert(0, generatedNoData);
        }

        /// <summary>
        /// Mirror case: all imported activities start before the first existing one, so a NoData
        /// record runs from the last imported activity up to the first existing start and is
        /// appended to the end of the new items.
        /// </summary>
        public static void FixInfiniteActivityForNewDriverCard<T>(List<T> existingActivities, List<T> importedActivities,
            List<T> newlyAddedActivities)
            where T : RelatedDriverActivity, new()
        {
            if (!existingActivities.Any() || !importedActivities.Any() ||
                newlyAddedActivities.Count(x => x.ActivityId == 0) != importedActivities.Count)
                return;

            var firstExistingActivity = existingActivities.First();
            var lastImportedActivity = importedActivities.Last();
            // Unlike the old-card case, this does not skip when the bordering activity is NoData.
            if (firstExistingActivity.StartTime <= lastImportedActivity.StartTime)
                return;

            var generatedNoData = DriverActivityCreator.CreateNoDataBasedOnActivity<T>(firstExistingActivity);
            generatedNoData.StartTime = lastImportedActivity.GetMaxActivityLimit() < DateTime.MaxValue
                ? lastImportedActivity.GetMaxActivityLimit()
                : lastImportedActivity.StartTime.AddMinutes(1);
            generatedNoData.EndTime = firstExistingActivity.StartTime;
            if (generatedNoData.StartTime >= generatedNoData.EndTime)
                return;

            newlyAddedActivities.Add(generatedNoData);
        }

        /// <summary>
        /// Returns NoData records for gaps of more than one day that follow driving blocks of less
        /// than one day; the input list is not modified.
        /// </summary>
        public static List<T> FixLongDrivingActivities<T>(List<T> mergedOrdered)
            where T : RelatedDriverActivity
        {
            List<T> repairActivities = new List<T>();
            for (int count = mergedOrdered.Count(), index = 0; index < count; index++)
            {
                // For the last item, the next start falls back to its own end, so the gap is zero
                // and no record is made.
                var nextStartTime = index + 1 < count ? mergedOrdered[index + 1].StartTime : mergedOrdered[index].EndTime;
                // Example: Driving 10:00–11:00 followed by an item two days later gives NoData
                // from 11:00 to that later start. An open-ended item, or a gap of exactly one day,
                // gives nothing.
                if (mergedOrdered[index].EndTime < DateTime.MaxValue &&
                    mergedOrdered[index].Type == DriverActivity.ActivityTypes.Driving &&
                    mergedOrdered[index].Duration < new TimeSpan(1, 0, 0, 0) &&
                    nextStartTime - mergedOrdered[index].EndTime > new TimeSpan(1, 0, 0, 0))
                {
                    var noData = DriverActivityCreator.CreateNoDataBasedOnActivity<T>(mergedOrdered[index]);
                    noData.StartTime = mergedOrdered[index].EndTime;
                    noData.EndTime = nextStartTime;
                    repairActivities.Add(noData);
                }
            }

            return repairActivities;
        }

        /// <summary>
        /// Chains the ordered items so that each one ends where the next begins. Existing items
        /// whose end moves are returned as changed.
        /// </summary>
        public static List<T> RenewActivityEndTime<T>(List<T> mergedOrdered, List<T> newlyAddedActivities)
            where T : BaseEvent
        {
            List<T> changedActivities = new List<T>();
            int count = mergedOrdered.Count();
            var newlyAdded = new HashSet<T>(newlyAddedActivities);
            for (int index = 0; index < count; index++)
            {
                // The last item keeps its own end time, so an open-ended final activity stays
                // open.
                var endTime = index + 1 < count ? mergedOrdered[index + 1].StartTime : mergedOrdered[index].EndTime;
                // The comparison runs before the assignment below, against the old end. Example: A
                // at 08:00–09:00 followed by B at 08:30 moves A's end to 08:30 and reports A,
                // unless A is one of the new items.
                if (!newlyAdded.Contains(mergedOrdered[index]) && HasChanged(mergedOrdered[index].EndTime, endTime))
                {
                    changedActivities.Add(mergedOrdered[index]);
                }

                mergedOrdered[index].EndTime = endTime;
            }

            return changedActivities;
        }

        private static bool HasChanged(DateTime endTime, DateTime startTime)
        {
            return endTime != startTime;
        }
    }
}
