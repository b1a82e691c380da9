/*
 * Keeps a vehicle's tachograph activities split into a driver-slot list and a co-driver-slot list,
 * and runs each processing step on both lists alike. Initialize must run first, because it is the
 * only place that creates both lists; the other methods read or replace them. AddTachographData
 * gives new activities a slot by walking two drivers' timelines in start order, then re-sorts both
 * lists and merges their overlaps. MergeSameTypes and GetRawActivities join the two lists into one
 * result, driver slot first.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Models.Activities
{
    public class VehicleSlotActivities
    {
        /// <summary>
        /// Activities in the driver slot. Most steps replace this list with a new one rather than
        /// editing it in place.
        /// </summary>
        private List<VehicleSourceDriverActivity> _driverSlotActivites;

        private List<VehicleSourceDriverActivity> _coDriverSlotActivites;

        /// <summary>
        /// Splits the activities by the Slot already set on each one; an activity in any other slot
        /// is dropped.
        /// </summary>
        public void Initialize(List<VehicleSourceDriverActivity> activities)
        {
            _driverSlotActivites = activities.Where(i => i.Slot == DriverActivity.TachoSlot.Driver).ToList();
            _coDriverSlotActivites = activities.Where(i => i.Slot == DriverActivity.TachoSlot.CoDriver).ToList();
        }

        public void FillDriverActiviesWithOutOfScopeDrivingCondition(List<VehicleSourceOutOfScope> outOfScopes, bool addMinuteTolerance)
        {
            // Both slot lists are handled with the same out-of-scope periods.
            _driverSlotActivites.FillDriverActiviesWithOutOfScopeDrivingCondition(outOfScopes, addMinuteTolerance);
            _coDriverSlotActivites.FillDriverActiviesWithOutOfScopeDrivingCondition(outOfScopes, addMinuteTolerance);
        }

        public void AddTachographData(List<VehicleSourceDriverActivity> activities)
        {
            if (activities == null || !activities.Any())
            {
                return;
            }

            // Only the first two driver groups are used, so activities of any further driver id
            // are not added.
            var groupedByDriverId = activities.GroupBy(e => e.DriverId).ToList();

            var orderedDriver0 = new List<VehicleSourceDriverActivity>();
            var orderedDriver1 = new List<VehicleSourceDriverActivity>();

            if (groupedByDriverId.Count > 0)
            {
                orderedDriver0.AddRange(groupedByDriverId[0].OrderBy(g => g.StartTime));
            }

            if (groupedByDriverId.Count > 1)
            {
                orderedDriver1.AddRange(groupedByDriverId[1].OrderBy(g => g.StartTime));
            }

            var driver0FirstDrivingActivity = orderedDriver0.FirstOrDefault(a => a.Type == DriverActivity.ActivityTypes.Driving);
            var driver1FirstDrivingActivity = orderedDriver1.FirstOrDefault(a => a.Type == DriverActivity.ActivityTypes.Driving);

            // The first driver counts as primary when the second never drives, or when both drive
            // and the first starts driving no later than the second. If only the second driver
            // drives, the second becomes primary.
            var driver0IsPrimaryDriver = driver1FirstDrivingActivity == null || driver1FirstDrivingActivity != null && driver0FirstDrivingActivity != null && driver0FirstDrivingActivity.StartTime <= driver1FirstDrivingActivity.StartTime;

            // j walks the primary list and w walks the secondary list; both are sorted by
            // StartTime, so the loops merge them in time order.
            var j = 0;
            var w = 0;

            List<VehicleSourceDriverActivity> primaryDriverActivities = null;
            List<VehicleSourceDriverActivity> secondaryDriverActivities = null;
            if (driver0IsPrimaryDriver)
            {
                primaryDriverActivities = orderedDriver0;
                secondaryDriverActivities = orderedDriver1;
            }
            else
            {
                primaryDriverActivities = orderedDriver1;
                secondaryDriverActivities = orderedDriver0;
            }

            // From here the flag means whether the primary list holds the driver slot. A Driving
            // activity on either side moves that side into the driver slot, and every other
            // activity follows the current state. Example: primary Driving 08:00 and Rest 10:00,
            // with secondary Rest 08:30 and Driving 10:00, give primary 08:00 Driver, secondary
            // 08:30 CoDriver, secondary 10:00 Driver, then primary 10:00 CoDriver.
            while (j < primaryDriverActivities.Count)
            {
                // A secondary activity that starts at the same time as the current primary one is
                // placed first, so its Driving takes effect before the primary activity is
                // assigned.
                while (secondaryDriverActivities.Count > 0
                       && w < secondaryDriverActivities.Count
                       && secondaryDriverActivities[w].StartTime <= primaryDriverActivities[j].StartTime)
                {
                    if (secondaryDriverActivities[w].Type == DriverActivity.ActivityTypes.Driving)
                    {
                        driver0IsPrimaryDriver = false;
                    }

                    if (driver0IsPrimaryDriver)
                    {
                        // The Slot is written on the passed-in activity object itself.
                        secondaryDriverActivities[w].Slot = DriverActivity.TachoSlot.CoDriver;
                        _coDriverSlotActivites.Add(secondaryDriverActivities[w]);
                    }
                    else
                    {
                        secondaryDriverActivities[w].Slot = DriverActivity.TachoSlot.Driver;
                        _driverSlotActivites.Add(secondaryDriverActivities[w]);
                    }

                    w++;
                }

                if (primaryDriverActivities[j].Type == DriverActivity.ActivityTypes.Driving)
                {
                    driver0IsPrimaryDriver = true;
                }

                if (driver0IsPrimaryDriver)
                {
                    primaryDriverActivities[j].Slot = DriverActivity.TachoSlot.Driver;
                    _driverSlotActivites.Add(primaryDriverActivities[j]);
                }
                else
                {
                    primaryDriverActivities[j].Slot = DriverActivity.TachoSlot.CoDriver;
                    _coDriverSlotActivites.Add(primaryDriverActivities[j]);
                }

                j++;
            }

            // Secondary activities that come after the last primary one keep the state the walk
            // ended with.
            for (; w < secondaryDriverActivities.Count; w++)
            {
                if (driver0IsPrimaryDriver)
                {
                    secondaryDriverActivities[w].Slot = DriverActivity.TachoSlot.CoDriver;
                    _coDriverSlotActivites.Add(secondaryDriverActivities[w]);
                }
                else
                {
                    secondaryDriverActivities[w].Slot = DriverActivity.TachoSlot.Driver;
                    _driverSlotActivites.Add(secondaryDriverActivities[w]);
                }
            }

            var merger = new VehicleOverlappingActivityMerge();
            // New activities were appended after the existing ones, so each list is re-sorted by
            // start and then by end before VehicleOverlappingActivityMerge processes it.
            _driverSlotActivites = merger.Merge(_driverSlotActivites.OrderBy(a => a.StartTime).ThenBy(a => a.EndTime).ToList());
            _coDriverSlotActivites = merger.Merge(_coDriverSlotActivites.OrderBy(a => a.StartTime).ThenBy(a => a.EndTime).ToList());
        }

        public void AttachFirstInfinitActivity()
        {
            _driverSlotActivites = _driverSlotActivites.AttachFirstInfinitActivity(DriverActivity.TachoSlot.Driver);
            _coDriverSlotActivites = _coDriverSlotActivites.AttachFirstInfinitActivity(DriverActivity.TachoSlot.CoDriver);
        }

        public void AttachLastInfinitActivity()
        {
            _driverSlotActivites = _driverSlotActivites.AttachLastInfinitActivity();
            _coDriverSlotActivites = _coDriverSlotActivites.AttachLastInfinitActivity();
        }

        public void LimitAllInfinityActivity()
        {
            _driverSlotActivites = _driverSlotActivites.LimitAllInfinityActivity();
            _coDriverSlotActivites = _coDriverSlotActivites.LimitAllInfinityActivity();
        }

        public List<VehicleSourceDriverActivity> MergeSameTypes()
        {
            // The merged lists are returned but not stored, so the slot fields keep their unmerged
            // activities.
            var driver0Conditions = _driverSlotActivites.MergeSameTypes();
            var driver1Conditions = _coDriverSlotActivites.MergeSameTypes();

            var conditions = new List<VehicleSourceDriverActivity>(driver0Conditions);
            conditions.AddRange(driver1Conditions);
            return conditions;
        }

        public List<VehicleSourceDriverActivity> GetRawActivities()
        {
            var driver0Conditions = _driverSlotActivites;
            var driver1Conditions = _coDriverSlotActivites;

            // The new list holds the same activity objects as both slot fields, so a change to an
            // item in it also changes the stored activity.
            var conditions = new List<VehicleSourceDriverActivity>(driver0Conditions);
            conditions.AddRange(driver1Conditions);
            return conditions;
        }
    }
}
