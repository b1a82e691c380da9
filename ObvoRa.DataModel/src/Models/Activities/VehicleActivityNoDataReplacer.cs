/*
 * Fills gaps in a vehicle-source activity list with driver-source activities.
 * ReplaceNoDataTypeActivityWithDriverActivities takes each NoData, open-ended or limited-infinite
 * activity that has non-NoData driver-source events in its span. It replaces that activity with
 * those events plus the pieces SubtractSplit leaves of it.
 * GetVehicleActivitiesBeforeDriverActivities then covers the time before the earliest vehicle
 * activity with the driver-source events found there and the NoData pieces between them.
 * Everything is merged and sorted by start time, then end time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Replaced NoData activities with driver sources activities.
    /// Splits these activities if necessary. Creates pseudo NoData activities.
    /// </summary>
    public class VehicleActivityNoDataReplacer
    {
        public static List<VehicleSourceDriverActivity> ReplaceNoDataTypeActivityWithDriverActivities(
            List<VehicleSourceDriverActivity> activities, 
            List<VehicleSourceDriverActivity> driverSourceActivities, DriverActivity.TachoSlot slot)
        {
            // Besides NoData, activities ending at DateTime.MaxValue and those flagged
            // IsLimitedInfinitActivity are candidates, so an open-ended activity of any type can
            // be overwritten by driver-source data in its span.
            var noDataActivitiesToProcess =
                activities.Where(i => i.Type == DriverActivity.ActivityTypes.NoData || i.EndTime == DateTime.MaxValue || i.IsLimitedInfinitActivity).ToList();

            var driverSourceActivitiesOrdered = driverSourceActivities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            // Removals and additions go into this copy, while the loop iterates the separate
            // candidate list and activities stays unchanged for computing the earliest start
            // below.
            var returnActivities = new List<VehicleSourceDriverActivity>(activities);

            foreach (var noDataActivity in noDataActivitiesToProcess)
            {
                var driverSourceActivitiesInPeriod =
                    driverSourceActivitiesOrdered.SortedListGetEventsBetweenCutAtBorder(noDataActivity.StartTime, noDataActivity.EndTime);
                
                // The activity is replaced only when at least one driver-source event carries real
                // data. Every event returned for the span is then added, NoData ones included.
                if (driverSourceActivitiesInPeriod.Any(i => i.Type != DriverActivity.ActivityTypes.NoData))
                {
                    returnActivities.Remove(noDataActivity);
                    
                    var unknownActivityPart = noDataActivity.SubtractSplit(driverSourceActivitiesInPeriod);
                    
                    returnActivities.AddRange(unknownActivityPart);
                    returnActivities.AddRange(driverSourceActivitiesInPeriod);                    
                }                                
            }

            // Passes the original activities, not returnActivities, so the earliest start comes
            // from vehicle data only.
            var vehicleActivitiesBeforeDriverActivities =
                GetVehicleActivitiesBeforeDriverActivities(activities, driverSourceActivitiesOrdered, slot);

            returnActivities.AddRange(vehicleActivitiesBeforeDriverActivities);

            return returnActivities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }

        /// <summary>
        /// Creates a NoData event which represent all of the tacho time before this vehicle activities. This time
        /// is for data only available in driver cards.
        /// </summary>
        /// <param name="activities">The activities.</param>
        /// <param name="vehicleSourceActivitiesOrdered">All activities, which are ordered by start time.</param>
        /// <param name="slot">The slot of the driver source events.</param>
        /// <returns>
        /// The new created NoData events.
        /// </returns>
        private static List<VehicleSourceDriverActivity> GetVehicleActivitiesBeforeDriverActivities(
            List<VehicleSourceDriverActivity> activities,
            List<VehicleSourceDriverActivity> vehicleSourceActivitiesOrdered, DriverActivity.TachoSlot slot)
        {
            var resultList = new List<VehicleSourceDriverActivity>();

            var activitiesExist = activities.Any();

            // Example: activities starting at 06:00 and 10:00 give 06:00. With no activities,
            // MaxValue is used, so the placeholder spans the whole time range.
            var firstActivityStartTime = activitiesExist ? activities.Min(i => i.StartTime) : DateTime.MaxValue;

            // An activity that already starts at MinValue leaves no earlier time to fill.
            if (firstActivityStartTime == DateTime.MinValue)
            {
                return resultList;
            }

            // Placeholder NoData span from MinValue up to the earliest start, carrying the
            // caller's slot. It is not added itself; only pieces from splitting it are.
            var vehicleActivityForAllDataBeforeVehicleActivities = new VehicleSourceDriverActivity()
                                                               {
                                                                   StartTime = DateTime.MinValue,
                                                                   EndTime = firstActivityStartTime,
                                                                   Type = DriverActivity.ActivityTypes.NoData,
                                                                   Slot = slot
                                                               };

            var driverSourceActivitiesInVehiclePeriod =vehicleSourceActivitiesOrdered.SortedListGetEventsBetweenCutAtBorder(vehicleActivityForAllDataBeforeVehicleActivities.StartTime, vehicleActivityForAllDataBeforeVehicleActivities.EndTime);


            if (driverSourceActivitiesInVehiclePeriod.Any())
            {
                var driverSourceNoDataPeriod = vehicleActivityForAllDataBeforeVehicleActivities.SubtractSplit(driverSourceActivitiesInVehiclePeriod);

                // Remove the NoData activity which represents all car activity data before driver cards were used.
                driverSourceNoDataPeriod.RemoveAll(i => i.StartTime == DateTime.MinValue);

                // Only pieces not starting at MinValue are left, so the open-ended leading piece
                // is never added.
                resultList.AddRange(driverSourceNoDataPeriod);
                resultList.AddRange(driverSourceActivitiesInVehiclePeriod);
            }

            return resultList;
        }
    }
}
