/*
 * Merges vehicle-sourced driver activities separately for the driver slot and the co-driver slot.
 * Each slot goes through BaseEventMerge with the activity comparer and an ordering that sorts by
 * time and then applies OrderByNoDataAsFirstActivityInTheMinute. The two slot results are joined
 * list by list, so the output holds all driver entries before the co-driver entries rather than
 * one time-sorted sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Helpers
{
    public static class VehicleActivityMerge
    {
       
        public static MergeResult<VehicleSourceDriverActivity> Merge(
            ICollection<VehicleSourceDriverActivity> first,
            ICollection<VehicleSourceDriverActivity> second)
        {
            // Activities whose Slot is neither Driver nor CoDriver take part in neither pass and
            // are left out of the result.
            var mergeResult = Merge(first, second, DriverActivity.TachoSlot.Driver);
            var mergeResultCoDriver = Merge(first, second, DriverActivity.TachoSlot.CoDriver);
            return new MergeResult<VehicleSourceDriverActivity>
            {
                MergedElements = MergeCollections(mergeResult.MergedElements, mergeResultCoDriver.MergedElements),
                NewAddElements = MergeCollections(mergeResult.NewAddElements, mergeResultCoDriver.NewAddElements),
                ChangedElements = MergeCollections(mergeResult.ChangedElements, mergeResultCoDriver.ChangedElements)
            };
        }

        private static MergeResult<VehicleSourceDriverActivity> Merge(
            IEnumerable<VehicleSourceDriverActivity> first,
            IEnumerable<VehicleSourceDriverActivity> second, 
            DriverActivity.TachoSlot slotToMerge)
        {
            var listToMergeFirst = first?.Where(i => i.Slot == slotToMerge).ToList();
            // Incoming activities of zero or negative duration are dropped, while stored ones are
            // kept whatever their length. A null input stays null here.
            var listToMergeSecond = second?.Where(i => i.Slot == slotToMerge && i.Duration > TimeSpan.Zero).ToList();

            return BaseEventMerge.Merge(listToMergeFirst,
                listToMergeSecond, new DriverActivityMergeComparer(), new VehicleActivityMergeOrderMethod());
        }

        private static List<VehicleSourceDriverActivity> MergeCollections(
            List<VehicleSourceDriverActivity> first,
            List<VehicleSourceDriverActivity> second)
        {
            // Appends second into first in place and returns that same list. If either list is
            // null the other is returned, and two nulls give null.
            if (first != null && second != null)
            {
                first.AddRange(second);
                return first;
            }

            return first ?? second;
        }

        public class VehicleActivityMergeOrderMethod : IMergeOrderMethod<VehicleSourceDriverActivity>
        {
            public List<VehicleSourceDriverActivity> OdredCollection(IEnumerable<VehicleSourceDriverActivity> toOrderCollection)
            {
                return new List<VehicleSourceDriverActivity>(toOrderCollection.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime)).OrderByNoDataAsFirstActivityInTheMinute();
            }
        }
    }
}
