/*
 * Merges activity and place data read from the vehicle into the driver's own records. NoData
 * stretches in the driver's activity list are cut around the vehicle activities that fall inside
 * them. Vehicle activities that come before the driver's earliest record are added, with NoData
 * filling the gaps between them. Vehicle place entries are added where the driver has no Begin or
 * End entry at the same exact start time, and matching driver entries that lack a GNSS position
 * take the vehicle's. The methods are static and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Models.Activities {
    public class DriverActivityNoDataReplacer {

        /// <summary>
        /// Returns a new list sorted by start time and then end time; the input lists themselves
        /// are not changed. Vehicle activities are used only where they overlap a driver NoData
        /// activity or lie before the earliest driver activity.
        /// </summary>
        public static List<DriverActivity> ReplaceNoDataTypeActivityWithVehicleSourceActivities(List<DriverActivity> activities,
            List<VehicleSourceDriverActivity> vehicleSourceActivities) {
            List<DriverActivity> noDataActivities = activities.Where(i =>i.Type == DriverActivity.ActivityTypes.NoData).OrderBy(x => x.StartTime).ToList();
            List<VehicleSourceDriverActivity> vehicleSourceOrdered = vehicleSourceActivities.OrderBy(i => i.StartTime)
                                                                                            .ThenBy(i => i.EndTime)
                                                                                            .ToList();
            var activitiesReplaced = new List<DriverActivity>(activities);
            DriverActivity previousNodataActivity = null;
            foreach (DriverActivity noData in noDataActivities) {
                // Overlapping NoData entries are clipped so the same vehicle interval is not taken
                // twice. For example, if the previous NoData is 08:00–10:00 and this one is
                // 09:30–11:00, vehicle activities are looked up from 10:00 to 11:00.
                DateTime noDataStartTime = previousNodataActivity != null && previousNodataActivity.EndTime > noData.StartTime ? previousNodataActivity.EndTime : noData.StartTime;
                // A NoData that lies wholly inside the previous one is skipped. The previous one
                // then stays the reference for the next entry.
                if (noDataStartTime > noData.EndTime) { continue; } // if before is remaining some noData
                List<VehicleSourceDriverActivity> matchingVehicleActivities =
                    vehicleSourceOrdered.SortedListGetEventsBetweenCutAtBorder(noDataStartTime, noData.EndTime).Where(i => i.Type != DriverActivity.ActivityTypes.NoData).ToList();
                // The NoData is replaced by the parts of it left after subtracting the vehicle
                // activities, plus the vehicle activities themselves. With no vehicle data inside,
                // it stays as it is.
                if (matchingVehicleActivities.Any(i => i.Type != DriverActivity.ActivityTypes.NoData)) {
                    activitiesReplaced.Remove(noData);
                    var subtractNoData = noData.SubtractSplit(matchingVehicleActivities);
                    activitiesReplaced.AddRange(subtractNoData);
                    activitiesReplaced.AddRange(matchingVehicleActivities);
                }
                previousNodataActivity = noData;
            }

            // Uses the original list, so the earliest start time ignores the vehicle activities
            // just added.
            List<VehicleSourceDriverActivity> vehicleActivitiesBeforDriverActivities =
                GetVehicleActivitiesBeforDriverActivities(activities, vehicleSourceOrdered);


            activitiesReplaced.AddRange(vehicleActivitiesBeforDriverActivities);
            return activitiesReplaced.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }


        /// <summary>
        /// Adds vehicle places to driverPlaces in place and returns the same objects re-sorted by
        /// StartTime. Where a driver place already exists at that time, its GnssPlace is filled
        /// only if it was empty.
        /// </summary>
        public static List<DriverPlace> AddMissingDriverPlaces(List<DriverPlace> driverPlaces,
            List<VehicleSourcePlace> vehiclePlaces) {
            var driverBeginTime = new HashSet<DateTime>(driverPlaces.Where(x => x.EntryType==DriverPlace.PlaceEntryType.Begin).Select(x => x.StartTime));
            var driverEndTime = new HashSet<DateTime>(driverPlaces.Where(x => x.EntryType==DriverPlace.PlaceEntryType.End).Select(x => x.StartTime));
            // Built before the loop, so it holds only the original driver places. It is sorted so
            // that BinarySearch with DriverPlaceEntryTypeComparer can locate the matching entry; a
            // negative index leaves the entry untouched.
            List<DriverPlace> driverPlacesOrdered = driverPlaces.OrderBy(x => x.StartTimeTruncated).ThenBy(x=>x.EntryType).ToList();
            foreach (VehicleSourcePlace vehiclePlace in vehiclePlaces) {
                if (vehiclePlace.EntryType==DriverPlace.PlaceEntryType.Begin && !driverBeginTime.Contains(vehiclePlace.StartTime)) {
                    driverPlaces.Add(vehiclePlace);
                } else if(vehiclePlace.EntryType == DriverPlace.PlaceEntryType.End && !driverEndTime.Contains(vehiclePlace.StartTime)) {
                    driverPlaces.Add(vehiclePlace);
                }

                if (vehiclePlace.EntryType == DriverPlace.PlaceEntryType.Begin && vehiclePlace.GnssPlace != null && driverBeginTime.Contains(vehiclePlace.StartTime)) {
                    var index = driverPlacesOrdered.BinarySearch(vehiclePlace, new DriverPlaceEntryTypeComparer());
                    if (index >= 0 && driverPlacesOrdered[index].GnssPlace == null) {
                        driverPlacesOrdered[index].GnssPlace = vehiclePlace.GnssPlace;   
                    }
                }
                if (vehiclePlace.EntryType == DriverPlace.PlaceEntryType.End && vehiclePlace.GnssPlace != null && driverEndTime.Contains(vehiclePlace.StartTime)) {
                    var index = driverPlacesOrdered.BinarySearch(vehiclePlace, new DriverPlaceEntryTypeComparer());
                    if (index >= 0 && driverPlacesOrdered[index].GnssPlace == null) {
                        driverPlacesOrdered[index].GnssPlace = vehiclePlace.GnssPlace;   
                    }
                }
            }

            return driverPlaces.OrderBy(x => x.StartTime).ToList();
        }

        /// <summary>
        /// Uses the same selection as AddMissingDriverPlaces but changes neither input.
        /// </summary>
        public static List<VehicleSourcePlace> GetMissingVehiclePlaces(List<DriverPlace> driverPlaces,
            List<VehicleSourcePlace> vehiclePlaces) {
            var missingVehiclePlaces = new List<VehicleSourcePlace>();
            var driverBeginTime = new HashSet<DateTime>(driverPlaces.Where(x => x.EntryType==DriverPlace.PlaceEntryType.Begin).Select(x => x.StartTime));
            var driverEndTime = new HashSet<DateTime>(driverPlaces.Where(x => x.EntryType==DriverPlace.PlaceEntryType.End).Select(x => x.StartTime));
            foreach (VehicleSourcePlace vehiclePlace in vehiclePlaces) {
                if (vehiclePlace.EntryType==DriverPlace.PlaceEntryType.Begin && !driverBeginTime.Contains(vehiclePlace.StartTime)) {
                    missingVehiclePlaces.Add(vehiclePlace);
                } else if(vehiclePlace.EntryType == DriverPlace.PlaceEntryType.End && !driverEndTime.Contains(vehiclePlace.StartTime)) {
                    missingVehiclePlaces.Add(vehiclePlace);
                }
            }

            return missingVehiclePlaces.OrderBy(x => x.StartTime).ToList();
        }

        /// <summary>
        /// Builds a synthetic NoData from DateTime.MinValue up to the earliest driver start and
        /// cuts it around the vehicle activities in that window. The result holds those activities
        /// plus the NoData pieces between them; it is empty if no vehicle activity lies there.
        /// </summary>
        private static List<VehicleSourceDriverActivity> GetVehicleActivitiesBeforDriverActivities(
            List<DriverActivity> activities, List<VehicleSourceDriverActivity> vehicleSourceActivitiesOrdered) {

            var vehicleActivitiesBeforDriverActivities = new List<VehicleSourceDriverActivity>();

            // With no driver activities, the window reaches DateTime.MaxValue, so every non-NoData
            // vehicle activity is returned.
            DateTime minTime = activities.Any() ? activities.Min(i => i.StartTime) : DateTime.MaxValue;
            if (minTime == DateTime.MinValue) {
                return vehicleActivitiesBeforDriverActivities;
            }
            var noDataActivity = new VehicleSourceDriverActivity {
                StartTime = DateTime.MinValue,
                EndTime = minTime,
                Type = DriverActivity.ActivityTypes.NoData
            };

            List<VehicleSourceDriverActivity> vehicleActivities =
                vehicleSourceActivitiesOrdered.SortedListGetEventsBetweenCutAtBorder(noDataActivity.StartTime, noDataActivity.EndTime)
                                              .Where(x => x.Type != DriverActivity.ActivityTypes.NoData).ToList();
            if (vehicleActivities.Any()) {
                List<VehicleSourceDriverActivity> subtractNoData = noDataActivity.SubtractSplit(vehicleActivities);
                // Drops the unbounded piece that runs from MinValue up to the first vehicle
                // activity.
                subtractNoData.RemoveAll(i => i.StartTime == DateTime.MinValue);

                vehicleActivitiesBeforDriverActivities.AddRange(subtractNoData);
                vehicleActivitiesBeforDriverActivities.AddRange(vehicleActivities);
            }

            return vehicleActivitiesBeforDriverActivities;
        }

    }
}
