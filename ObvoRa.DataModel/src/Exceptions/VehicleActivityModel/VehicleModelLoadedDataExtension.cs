/*
 * Builds a VehicleSlotActivities from loaded vehicle data. When driver activities exist, vehicle
 * activities are split by tachograph slot, and each slot list goes through the attach, limit,
 * related-activity marking, no-data replacement and overlap merge helpers in that order against
 * that slot's sorted driver activities before the two merged lists are joined. The slot container
 * then runs its own initialization, out-of-scope filling, infinite-activity and tachograph steps
 * on the result.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.VehicleActivityModel;
using ObvoRa.DataModel.Exceptions.VehicleActivityModel;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Activities;

namespace ObvoRa.DataModel.Exceptions.VehicleActivityModel
{
    public static class VehicleModelLoadedDataExtension
    {
        /// <summary>
        /// Convert loaded vehicle data activities to sorted vehicle slot activites
        /// </summary>
        /// <param name="data">Loaded vehicle data</param>
        /// <param name="addMinuteToleramce">Add 1 minute tolerance for 2 APP or CARD activities. If driver puts 2 APP or Card activities right abobe 1 minute (~ 70 sec, because APP has no seconds) 
        /// ex: 
        /// a) T:14:00 CARD; T: 14:01 [REALLY 14:01:10] APP ==> 1 APP
        /// b) T:14:00 CARD; T: 14:01 [REALLY 14:01: 3:] APP ==> 2 APP</param>
        /// <returns></returns>
        public static VehicleSlotActivities ToSlotActivites(this VehicleModelLoadedData data, bool addMinuteToleramce)
        {
            // Used unchanged when there are no driver activities; otherwise replaced by the merged
            // per-slot lists built below.
            var activities = data.Activities;
            if (data.DriverActivities != null && data.DriverActivities.Count > 0)
            {
                // Driver activities are sorted by start time, then end time, per slot; the vehicle
                // activities taken on the next lines keep their loaded order.
                var driverSlotActivities = data.DriverActivities.Where(a => a.Slot == DriverActivity.TachoSlot.Driver).OrderBy(returnActivity => returnActivity.StartTime).ThenBy(returnActivity => returnActivity.EndTime).ToList();
                var codriverSlotActivities = data.DriverActivities.Where(a => a.Slot == DriverActivity.TachoSlot.CoDriver).OrderBy(returnActivity => returnActivity.StartTime).ThenBy(returnActivity => returnActivity.EndTime).ToList();
                // Only Driver and CoDriver slot entries survive this branch; vehicle activities
                // with any other slot value are not carried into the merged result.
                var vehicleSlotActivitiesDriver = data.Activities.Where(a => a.Slot == DriverActivity.TachoSlot.Driver).ToList();
                var vehicleSlotActivitiesCodriver = data.Activities.Where(a => a.Slot == DriverActivity.TachoSlot.CoDriver).ToList();
                // Any return value is ignored here, unlike the limit calls that follow, whose
                // results replace the slot lists.
                ActivityCollectionFormater.AttachLastInfinitActivity(vehicleSlotActivitiesDriver);
                ActivityCollectionFormater.AttachLastInfinitActivity(vehicleSlotActivitiesCodriver);
                vehicleSlotActivitiesDriver = ActivityCollectionFormater.LimitAllInfinityActivity(vehicleSlotActivitiesDriver);
                vehicleSlotActivitiesCodriver = ActivityCollectionFormater.LimitAllInfinityActivity(vehicleSlotActivitiesCodriver);
                vehicleSlotActivitiesDriver = RelatedDriverActivityChecker.MarkRelatedDriverActivities(vehicleSlotActivitiesDriver, driverSlotActivities);
                vehicleSlotActivitiesCodriver = RelatedDriverActivityChecker.MarkRelatedDriverActivities(vehicleSlotActivitiesCodriver, codriverSlotActivities);

                vehicleSlotActivitiesDriver = VehicleActivityNoDataReplacer.ReplaceNoDataTypeActivityWithDriverActivities(vehicleSlotActivitiesDriver, driverSlotActivities, DriverActivity.TachoSlot.Driver);
                vehicleSlotActivitiesCodriver = VehicleActivityNoDataReplacer.ReplaceNoDataTypeActivityWithDriverActivities(vehicleSlotActivitiesCodriver, codriverSlotActivities, DriverActivity.TachoSlot.CoDriver);

                // One merge instance serves both slots; the codriver result is appended after the
                // driver result, so the final list is grouped by slot, driver entries first.
                VehicleOverlappingActivityMerge overlappingActivityMerge = new VehicleOverlappingActivityMerge();
                activities = overlappingActivityMerge.Merge(vehicleSlotActivitiesDriver);
                activities.AddRange(overlappingActivityMerge.Merge(vehicleSlotActivitiesCodriver));
            }

            VehicleSlotActivities vehicleSlotActivites = new VehicleSlotActivities();
            vehicleSlotActivites.Initialize(activities);
            // The addMinuteToleramce flag is only forwarded here, together with the out-of-scope
            // periods.
            vehicleSlotActivites.FillDriverActiviesWithOutOfScopeDrivingCondition(data.OutOfScopes, addMinuteToleramce);
            vehicleSlotActivites.AttachFirstInfinitActivity();
            vehicleSlotActivites.AttachLastInfinitActivity();
            // Limiting runs twice: once after the first and last infinite activities are attached,
            // and again after tachograph chart activities are added, so entries added by
            // AddTachographData also pass through it.
            vehicleSlotActivites.LimitAllInfinityActivity();
            vehicleSlotActivites.AddTachographData(data.TachographChartActivities);
            vehicleSlotActivites.LimitAllInfinityActivity();

            return vehicleSlotActivites;
        }
    }
}
