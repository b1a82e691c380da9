/*
 * Builds per-day activity summaries for one vehicle from activities loaded through the injected
 * loader, handling the driver and co-driver tachograph slots separately. Each slot's activities
 * are split into calendar days, filled in, checked for days without data, and tagged with the
 * related driver names and a crew flag. The two slot lists are then merged by local date: the
 * driver-slot day keeps its own presence and completeness flags and gains the co-driver flags, the
 * slot-2 activity list and any new driver names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Adds vehicle-specific slot handling on top of the shared day aggregation in the base class,
    /// whose helpers do the day splitting and no-data detection.
    /// </summary>
    public class VehicleDayActivityAgregator : DayActivityAgregator<VehicleDayActivity>
    {
        private IVehicleActivitiesLoader _vehicleActivitiesLoader;

        public VehicleDayActivityAgregator(IVehicleActivitiesLoader vehicleActivitiesLoader)
        {
            _vehicleActivitiesLoader = vehicleActivitiesLoader;
        }

        /// <summary>
        /// Loads the vehicle's activities for the range once, then splits them by slot. Both slot
        /// lists are built from the same loaded list before being merged.
        /// </summary>
        public List<VehicleDayActivity> GetDayActivitiesBasedOnActivityModel(
            ObvoRa.DataModel.Containers.Vehicle.Vehicle vehicle, DateTime startDate, DateTime endDate)
        {
            var loadVehicleActivities = _vehicleActivitiesLoader.LoadVehicleActivities(vehicle, startDate, endDate, true);

            var vehicleSlot1DayActivities = CollectSlotActivities(loadVehicleActivities);
            var vehicleSlot2DayActivities = CollectSlotActivities(loadVehicleActivities, DriverActivity.TachoSlot.CoDriver);
            return MergeSlotDayActivities(vehicleSlot1DayActivities, vehicleSlot2DayActivities);
        }


        private List<VehicleDayActivity> MergeSlotDayActivities(List<VehicleDayActivity> slot1DayActivities, List<VehicleDayActivity> slot2DayActivities)
        {


            // Both lists are sorted by day; days added later in the merge are appended at the end,
            // so the result is sorted again on return.
            slot1DayActivities=slot1DayActivities.OrderBy(s => s.ActivityDayLocalTimeDate).ToList();
            slot2DayActivities=slot2DayActivities.OrderBy(s => s.ActivityDayLocalTimeDate).ToList();
            

            foreach (var slot1DayActivity in slot1DayActivities)
            {
                
                slot1DayActivity.ActivitiesInDaySlot1 = slot1DayActivity.ActivitiesInDay;

                // An activity counts as card-backed when the card recorded it or when it has no
                // related driver surname; NoData entries never count toward presence.
                slot1DayActivity.DriverCardActivityPresent = slot1DayActivity.ActivitiesInDay.Cast<VehicleSourceDriverActivity>()
                    .Any(a => (a.DriverCardActivityPresent || !a.DriverCardActivityPresent && string.IsNullOrEmpty(a.RelatedDriverSurname)) && a.Type!=DriverActivity.ActivityTypes.NoData);
                // Complete means every activity is card-backed, none is NoData, and the durations
                // cover at least 86340 s, which is 24 h minus one minute. For example, a day
                // summing to 23 h 59 min passes, while one summing to 23 h 58 min fails.
                slot1DayActivity.CompleteDriverCardActivity = slot1DayActivity.ActivitiesInDay.Cast<VehicleSourceDriverActivity>()
                    .All(a => a.DriverCardActivityPresent || (!a.DriverCardActivityPresent && string.IsNullOrEmpty(a.RelatedDriverSurname))) && !slot1DayActivity.ActivitiesInDay.Any(a => a.Type == DriverActivity.ActivityTypes.NoData) && slot1DayActivity.ActivitiesInDay.Sum(a => a.Duration.TotalSeconds) >= 86340;


                // Manual entries of type Unknown, Availability or Work are accepted in place of
                // recorded vehicle activity; the completeness rule below uses the same 86340 s
                // threshold.
                slot1DayActivity.VehicleActivityPresent = slot1DayActivity.ActivitiesInDay.Any(a => (a.VehicleActivityPresent || a.ManualEntry && (a.Type == DriverActivity.ActivityTypes.Unknown || a.Type == DriverActivity.ActivityTypes.Availability || a.Type == DriverActivity.ActivityTypes.Work)) && a.Type!=DriverActivity.ActivityTypes.NoData);
                slot1DayActivity.CompleteVehicleActivity = slot1DayActivity.ActivitiesInDay.All(a => a.VehicleActivityPresent || a.ManualEntry && (a.Type == DriverActivity.ActivityTypes.Unknown || a.Type == DriverActivity.ActivityTypes.Availability || a.Type == DriverActivity.ActivityTypes.Work)) && !slot1DayActivity.ActivitiesInDay.Any(a => a.Type == DriverActivity.ActivityTypes.NoData) && slot1DayActivity.ActivitiesInDay.Sum(a => a.Duration.TotalSeconds) >= 86340;
            }

            foreach (var slot2DayActivity in slot2DayActivities)
            {
                // Days are matched by local calendar date only, so each co-driver day joins at
                // most the first driver day with that date.
                var slot1DayActivity = slot1DayActivities.FirstOrDefault(s => s.ActivityDayLocalTimeDate == slot2DayActivity.ActivityDayLocalTimeDate);
                if (slot1DayActivity == null)
                {
                    // A co-driver day with no matching driver day is added as it is, with only its
                    // slot-2 list filled in.
                    slot2DayActivity.ActivitiesInDaySlot2 = slot2DayActivity.ActivitiesInDay;
                    slot1DayActivities.Add(slot2DayActivity);
                    continue;
                }

                slot1DayActivity.ActivitiesInDaySlot2 = slot2DayActivity.ActivitiesInDay;

                slot1DayActivity.CoDriverCardActivityPresent = slot2DayActivity.ActivitiesInDay.Cast<VehicleSourceDriverActivity>()
                    .Any(a => (a.DriverCardActivityPresent || !a.DriverCardActivityPresent && string.IsNullOrEmpty(a.RelatedDriverSurname)) && a.Type!=DriverActivity.ActivityTypes.NoData);
                slot1DayActivity.CompleteCoDriverActivity = slot2DayActivity.ActivitiesInDay.Cast<VehicleSourceDriverActivity>()
                    .All(a => a.DriverCardActivityPresent || (!a.DriverCardActivityPresent && string.IsNullOrEmpty(a.RelatedDriverSurname))) && !slot2DayActivity.ActivitiesInDay.Any(a => a.Type == DriverActivity.ActivityTypes.NoData) && slot2DayActivity.ActivitiesInDay.Sum(a => a.Duration.TotalSeconds) >= 86340;


                if (slot2DayActivity.RelatedDrivers != null)
                {
                    if (slot1DayActivity.RelatedDrivers==null)
                        slot1DayActivity.RelatedDrivers=new List<string>();
                    // Only names not already on the driver day are added, so a driver seen in both
                    // slots is listed once.
                    var relatedDriverNames = slot2DayActivity.RelatedDrivers.Where(r => !slot1DayActivity.RelatedDrivers.Any(r1 => r1 == r));

                    slot1DayActivity.RelatedDrivers.AddRange(relatedDriverNames);
                }
            }
            return slot1DayActivities.OrderBy(t => t.ActivityDayLocalTimeDate).ToList();
        }

        private List<VehicleDayActivity> CollectSlotActivities(List<VehicleSourceDriverActivity> activities,
            DriverActivity.TachoSlot slot = DriverActivity.TachoSlot.Driver)
        {
            // Slot defaults to Driver; the co-driver list is built by passing CoDriver.
            var selectedTypes = activities.Where(i => i.Slot == slot).ToList();

            var selectedActivities = selectedTypes.Cast<DriverActivity>().ToList();
            var dayActivities = DayActivityCreator.CreateDayActiviesForAllPeriodOfTime<VehicleDayActivity>(selectedActivities);

            // With no days there is no Min or Max range to compute, so the empty list is returned
            // early.
            if (!dayActivities.Any())
                return dayActivities;


            FillDayActivitiesWithDriverActivitesGroups(dayActivities, selectedActivities);

            var startDate = dayActivities.Min(i => i.ActivityDayLocalTimeDate).ConvertToUniversalTime();
            // The end of the range is the day after the last day, so the final day's activities
            // fall inside the UTC window.
            var endDate = dayActivities.Max(i => i.ActivityDayLocalTimeDate).AddDays(1).ConvertToUniversalTime();

            var noDataDates = GetNoVehicleDayActivityDatesInPeriod(selectedTypes, startDate, endDate);

            var result = GetDayActivitiesPresent(dayActivities, noDataDates, false);

            // Entries whose name is "-" are left out, and Distinct drops names repeated within one
            // day.
            result.ForEach(i => i.RelatedDrivers = i.ActivitiesInDay.Cast<VehicleSourceDriverActivity>().Where(d=>d.RelatedDriverFullName!="-").Select(d => d.RelatedDriverFullName).Distinct().ToList());

            result.ForEach(i => i.IsCrew = i.ActivitiesInDay.Any(a => a.Crew));

            return dayActivities;
        }
    }
}
