/*
 * Merges stored vehicles-used records with newly read ones. New records are those with no comparer
 * match among the stored ones, optionally limited to dates outside the stored period. On request,
 * a record that shares a start time with a stored one but differs in times, odometers or vehicle
 * link is treated as an update and takes over the stored VehicleUsedId. GetChangedElements builds
 * a lookup of stored records by start time and checks each united record against it.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Helpers
{
    public class VehiclesUsedMerge
    {
        /// <summary>
        /// Changed entries are only looked for when includeChangedElements is true; otherwise
        /// ChangedElements is null. With onlyMergeWithDatesOutOfScope only downloaded entries lying
        /// wholly outside the stored entries' period (first start to last end) are added.
        /// </summary>
        public static MergeResult<VehiclesUsed> Merge(
            ICollection<VehiclesUsed> first,
            ICollection<VehiclesUsed> second, 
            bool includeChangedElements = false,
            bool onlyMergeWithDatesOutOfScope = false)
        {

            if (first == null && second == null)
            {
                return new MergeResult<VehiclesUsed>();
            }

            var firstToUse = first != null ? first.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList() : new List<VehiclesUsed>();
            var secondToUse = second == null ? new List<VehiclesUsed>() : second.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            var comparer = new BaseEventMergeComparer();

            var newAddElements = secondToUse.Except<VehiclesUsed>(firstToUse, comparer).OrderBy(i=>i.StartTime).ThenBy(i=>i.EndTime).ToList();
            if (onlyMergeWithDatesOutOfScope && firstToUse.Any())
            {
                var scopeStart = firstToUse.Min(i => i.StartTime);
                var scopeEnd = firstToUse.Max(i => i.EndTime);
                // Example: stored 08:00–10:00 and 12:00–14:00 give a scope of 08:00–14:00. A new
                // 10:30–11:30 record is dropped even though it lies in a gap, while 14:00–15:00 is
                // kept because touching the edge counts as outside.
                newAddElements = newAddElements.Where(i => i.EndTime <= scopeStart || i.StartTime >= scopeEnd).ToList();
            }

            // Union keeps the second collection's version of any record the comparer finds in
            // both. It is built from the unfiltered collections, so a record removed by the scope
            // filter can still be found as changed.
            var unitedElements = secondToUse.Union<VehiclesUsed>(firstToUse, comparer)
                .OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            firstToUse.AddRange(newAddElements);

            var changedElements = includeChangedElements ? GetChangedElements(unitedElements, firstToUse) : null;

            if (changedElements != null && changedElements.Any())
            {
                // Except also collapses comparer-equal duplicates in firstToUse before the changed
                // records are appended.
                firstToUse = firstToUse.Except<VehiclesUsed>(changedElements, comparer).ToList();
                firstToUse.AddRange(changedElements);   
            }

            var listOfMerged = new BaseEventMergeOrderMethod<VehiclesUsed>().OdredCollection(firstToUse);

            return new MergeResult<VehiclesUsed>
            {
                MergedElements = listOfMerged,
                NewAddElements = newAddElements,
                ChangedElements = changedElements
            };
        }

        private static List<VehiclesUsed> GetChangedElements(List<VehiclesUsed> newExistingVehiclesUsed, List<VehiclesUsed> existingVehiclesUsed)
        {
            var changedVehiclesUsed = new List<VehiclesUsed>();
            if (existingVehiclesUsed == null || !existingVehiclesUsed.Any())
            {
                return changedVehiclesUsed;
            }

            var existingVehiclesUsedDictionary = GetExisintgVehiclesUsedDictionary(existingVehiclesUsed);

            // A record counts as changed only if the lookup has its start time, HasChanged reports
            // a difference and its odometer end is not below the stored one. For example, with a
            // stored odometer end of 1000, an incoming 990 is skipped and 1050 is accepted.
            foreach (var vehicleUsed in newExistingVehiclesUsed.Where(vehicleUsed => existingVehiclesUsedDictionary.ContainsKey(vehicleUsed.StartTime) &&
                                                                    HasChanged(vehicleUsed, existingVehiclesUsedDictionary[vehicleUsed.StartTime]) &&
                                                                    vehicleUsed.OdometerEnd >= existingVehiclesUsedDictionary[vehicleUsed.StartTime].OdometerEnd))
            {
                // The incoming object itself is updated to carry the stored id.
                vehicleUsed.VehicleUsedId = existingVehiclesUsedDictionary[vehicleUsed.StartTime].VehicleUsedId;
                changedVehiclesUsed.Add(vehicleUsed);
            }
            return changedVehiclesUsed;
        }

        private static Dictionary<System.DateTime, VehiclesUsed> GetExisintgVehiclesUsedDictionary(List<VehiclesUsed> existingVehiclesUsed)
        {
            var existingVehiclesUsedDictionary = new Dictionary<System.DateTime, VehiclesUsed>();

            if (existingVehiclesUsed == null || !existingVehiclesUsed.Any())
            {
                return existingVehiclesUsedDictionary;
            }

            // Records are visited in ascending id order. For a repeated start time, a later record
            // replaces the kept one only if both its odometer end and its end time are at least as
            // large. Example: id 1 (ends 09:00, odometer 500) and id 2 (ends 10:00, odometer 480)
            // keep id 1.
            foreach (var vehicleUsed in existingVehiclesUsed.OrderBy(x => x.VehicleUsedId))
            {
                if (!existingVehiclesUsedDictionary.ContainsKey(vehicleUsed.StartTime) ||
                    ((existingVehiclesUsedDictionary[vehicleUsed.StartTime].OdometerEnd <= vehicleUsed.OdometerEnd)
                    && (existingVehiclesUsedDictionary[vehicleUsed.StartTime].EndTime <= vehicleUsed.EndTime)
                    ))
                {
                    existingVehiclesUsedDictionary[vehicleUsed.StartTime] = vehicleUsed;
                }
            }
            return existingVehiclesUsedDictionary;
        }

        private static bool HasChanged(VehiclesUsed first, VehiclesUsed second)
        {
            // It also counts as a change when the stored record has no vehicle link and the
            // incoming record supplies one.
            return (first.StartTime != second.StartTime) ||
                    (first.EndTime != second.EndTime) ||
                    (first.OdometerBegin != second.OdometerBegin) ||
                    (first.OdometerEnd != second.OdometerEnd) ||
                    (second.VehicleIdentificationId == 0 && first.VehicleIdentificationId != 0);
        }
    }
}
