/*
 * Merges vehicle-source activities into a driver's activity timeline. MarkRelatedVehicleActivities
 * walks a snapshot of the driver activities and, for each one, takes the non-NoData vehicle-source
 * events in its span. A NoData driver activity is replaced by the pieces SubtractSplit leaves of
 * it plus those events, after FixIntersectingVehicleActivities has trimmed their overlaps. Any
 * other activity only gets its VehicleActivityPresent flag set. The result is sorted again by
 * start time, then end time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Models.Activities
{
    public class RelatedVehicleActivityChecker
    {
        public static List<DriverActivity> MarkRelatedVehicleActivities(List<DriverActivity> activities, List<VehicleSourceDriverActivity> vehicleSourceActivities)
        {
            var unknownActivitiesToProcess = activities.ToList();
            // Ordered by start time, then end time: the lookup below works on this sorted list,
            // and the overlap trimming compares neighbours in that order.
            var vehicleSourceActivitiesOrdered = vehicleSourceActivities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            var returnActivities = new List<DriverActivity>(activities);

            // Iterates the snapshot, so activities added to returnActivities inside the loop are
            // not visited again.
            foreach (var unknownActivity in unknownActivitiesToProcess)
            {
                var vehicleSourceActivitiesInPeriod =
                    vehicleSourceActivitiesOrdered
                    .SortedListGetEventsBetweenCutAtBorder(unknownActivity.StartTime, unknownActivity.EndTime)
                    .Where(x => x.Type != DriverActivity.ActivityTypes.NoData)
                    .ToList();

                if (vehicleSourceActivitiesInPeriod.Any(i => i.Type != DriverActivity.ActivityTypes.NoData))
                {
                    //Schau ob es NoData-Activities gibt, wenn ja, ersetze diese durch die vehicleSourceActivitiesInPeriod und splitte die Driver Activity
                    if (unknownActivity.Type == DriverActivity.ActivityTypes.NoData)
                    {
                        vehicleSourceActivitiesInPeriod = FixIntersectingVehicleActivities(vehicleSourceActivitiesInPeriod);

                        returnActivities.Remove(unknownActivity);

                        var unknownActivityPart = unknownActivity.SubtractSplit(vehicleSourceActivitiesInPeriod);

                        returnActivities.AddRange(unknownActivityPart);
                        returnActivities.AddRange(vehicleSourceActivitiesInPeriod);
                    }
                    else
                    {
                        //Markiere alle Activities als VehicleActivityPresent, ansonsten
                        unknownActivity.VehicleActivityPresent = vehicleSourceActivitiesInPeriod.Any(i => i.Type != DriverActivity.ActivityTypes.NoData);

                    }
                }
            }

            // Removals and appends leave the list unordered, so it is sorted again.
            return returnActivities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }

        /// <summary>
        /// Trims each event's end back to the next event's start so neighbours no longer overlap,
        /// then drops events left with no length. Example: 08:00–09:30 and 09:00–10:00 become
        /// 08:00–09:00 and 09:00–10:00. Two events both starting at 09:00 leave the first one as
        /// 09:00–09:00, which is removed. EndTime is changed on the event objects themselves.
        /// </summary>
        private static List<VehicleSourceDriverActivity> FixIntersectingVehicleActivities(List<VehicleSourceDriverActivity> vehicleSourceActivitiesInPeriod)
        {
            if (vehicleSourceActivitiesInPeriod.Count < 2)
            {
                return vehicleSourceActivitiesInPeriod;
            }

            for (int i = 1; i < vehicleSourceActivitiesInPeriod.Count; i++)
            {
                var first = vehicleSourceActivitiesInPeriod[i - 1];
                var second = vehicleSourceActivitiesInPeriod[i];

                if (first.EndTime > second.StartTime)
                {
                    first.EndTime = second.StartTime;
                }
            }

            return vehicleSourceActivitiesInPeriod.Where(x => x.StartTime < x.EndTime).OrderBy(x => x.StartTime).ToList();
        }
    }
}
