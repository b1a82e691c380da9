/*
 * Moves Begin driver places that line up with a manual rest entry, so that each such place starts
 * and ends where that rest ends; the place objects are changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Activities
{
    public class DriverPlaceFix
    {
        public void FixManualEntryDriverPlace<TActivity, TPlace>(List<TActivity> activities, List<TPlace> driverPlaces)
            where TActivity : DriverActivity where TPlace : DriverPlace
        {
            var mergedActivities = activities.MergeSameTypes();
            var beginDriverPlaces =
                driverPlaces.Where(x => x.EntryType == DriverPlace.PlaceEntryType.Begin).ToList();
            // With no Begin places nothing can match, so the list is left untouched.
            if (beginDriverPlaces.Any() == false)
            {
                return;
            }

            var placeStartTimes = new HashSet<DateTime>(beginDriverPlaces.Select(x => x.StartTime));

            // Manual entries at DateTime.MinValue are skipped because subtracting a minute from it
            // would throw ArgumentOutOfRangeException.
            foreach (var manualEntry in mergedActivities.Where(x =>
                x.ManualEntry && x.StartTime > DateTime.MinValue && x.Type == DriverActivity.ActivityTypes.Rest))
            {
                // A place matches if it starts at the rest's start or one minute earlier. Example:
                // rest 10:01–11:30 and a Begin place at 10:00 gives a place of 11:30–11:30.
                if ((placeStartTimes.Contains(manualEntry.StartTime) == false) &&
                    placeStartTimes.Contains(manualEntry.StartTime.AddMinutes(-1)) == false)
                {
                    continue;
                }

                foreach (var driverPlace in
                    beginDriverPlaces.Where(
                        x =>
                            x.StartTime == manualEntry.StartTime ||
                            x.StartTime == manualEntry.StartTime.AddMinutes(-1)))
                {
                    driverPlace.StartTime = manualEntry.EndTime;
                    driverPlace.EndTime = manualEntry.EndTime;
                }
            }
        }
    }
}
