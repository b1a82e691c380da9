/*
 * Merges driver-card activities into vehicle activities. A vehicle NoData period overlapped by
 * driver activities other than NoData is split around them and replaced by them. Any other vehicle
 * activity with such an overlap is only flagged. The result is sorted by start, then end.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Models.Activities
{
    public class RelatedDriverActivityChecker
    {
        public static List<VehicleSourceDriverActivity> MarkRelatedDriverActivities(List<VehicleSourceDriverActivity> activities, List<VehicleSourceDriverActivity> driverSourceActivities)
        {
            // The loop runs over this snapshot because items are removed from and added to
            // newActivities inside it.
            var activitiesOnLoop = activities.ToList();
            // Sorted by start and end before being passed to
            // SortedListGetEventsBetweenCutAtBorder.
            var driverActivities = driverSourceActivities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
            
            var newActivities = new List<VehicleSourceDriverActivity>(activities);

            foreach (var activity in activitiesOnLoop)
            {
                var driverActivitiesBetween = driverActivities.SortedListGetEventsBetweenCutAtBorder(activity.StartTime, activity.EndTime);
                if (driverActivitiesBetween.Any(i => i.Type != Containers.DriverActivity.DriverActivity.ActivityTypes.NoData))
                {
                    // The NoData activity is removed, and the pieces returned by SubtractSplit are
                    // added together with every overlapping driver activity, including any of type
                    // NoData.
                    if (activity.Type == Containers.DriverActivity.DriverActivity.ActivityTypes.NoData)
                    {
                        newActivities.Remove(activity);
                        var splittedActivity = activity.SubtractSplit(driverActivitiesBetween);
                        newActivities.AddRange(splittedActivity);
                        newActivities.AddRange(driverActivitiesBetween);                        
                    }
                    else
                        activity.DriverCardActivityPresent = driverActivitiesBetween.Any(i => i.Type != Containers.DriverActivity.DriverActivity.ActivityTypes.NoData);
                }
            }

            return newActivities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }
    }
}
