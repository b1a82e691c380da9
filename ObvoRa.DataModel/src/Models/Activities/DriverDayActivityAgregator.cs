/*
 * Builds a driver's per-day records for a period and flags each day by the data behind it. Card
 * activities are loaded once, expanded into days by DayActivityCreator and grouped into each day's
 * ActivitiesInDay. The covered days then fix a UTC period, which is used to find days with no card
 * data and days with no vehicle data. Days outside those no-data sets get presence and
 * completeness flags, and days touched by user-modified activities get ManualEntry. The same list
 * instance is mutated and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    public class DriverDayActivityAgregator : DayActivityAgregator<DriverDayActivity>
    {
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IVehicleActivitiesLoader _vehicleActivitiesLoader;

        public DriverDayActivityAgregator(IActivitiesLoader activitiesLoader, IVehicleActivitiesLoader vehicleActivitiesLoader)
        {
            _activitiesLoader = activitiesLoader;
            _vehicleActivitiesLoader = vehicleActivitiesLoader;
        }

        /// <summary>
        /// The loaders receive startDate and endDate as given. The period used for the gap search
        /// comes from the created days instead: it runs from the first day's local midnight to the
        /// midnight after the last day, converted to universal time.
        /// </summary>
        public List<DriverDayActivity> GetDayActivitiesBasedOnActivityModel(Driver driver, DateTime startDate, DateTime endDate)
        {
            var driverCardActivities = _activitiesLoader.LoadActivities(driver, startDate, endDate, true);
            var dayActivities = DayActivityCreator.CreateDayActiviesForAllPeriodOfTime<DriverDayActivity>(driverCardActivities);

            // With no days there is nothing to flag, and Min and Max below would throw on an empty
            // sequence.
            if(!dayActivities.Any()) return dayActivities;

            FillDayActivitiesWithDriverActivitesGroups(dayActivities, driverCardActivities);

            var periodStart = dayActivities.Min(i => i.ActivityDayLocalTimeDate).ConvertToUniversalTime();
            var periodEnd = dayActivities.Max(i => i.ActivityDayLocalTimeDate).AddDays(1).ConvertToUniversalTime();

            var driverCardOnlyActivities = GetDriverCardOnlyActivities(driverCardActivities);
            var driverCardNoDataDayActivityDates =
                GetNoDriverDayActivityDatesInPeriod(driverCardOnlyActivities, periodStart, periodEnd);

            var driverVehicleActivities = _vehicleActivitiesLoader.LoadVehicleActivities(driver, startDate, endDate);
            var vehicleActivitiesNoDataDayActivityDates =
                GetNoVehicleDayActivityDatesInPeriod(driverVehicleActivities, periodStart, periodEnd);

            var manualEntryOnlyActivities = driverCardActivities.Where(i => i.IsModifiedByUser).ToList();
            // Each manual activity's end is cut to endDate before day expansion, so a manual entry
            // running past the request adds no later days.
            var manualEntryDates = GetManualEntryActivityDates(manualEntryOnlyActivities, endDate);

            foreach (var dayActivity in GetDayActivitiesPresent(dayActivities, driverCardNoDataDayActivityDates, false))
            {
                // DriverCardActivityPresent is only ever set to true here and is never cleared.
                if (dayActivity.ActivitiesInDay.Any(i => i.DriverCardActivityPresent && i.Type != DriverActivity.ActivityTypes.NoData))
                    dayActivity.DriverCardActivityPresent = true;

                // A day is complete only if three things hold: every activity in it, ignoring
                // those whose EndTime equals the day's date value, came from the card; none is
                // NoData; and durations sum to at least 86340 s (23 h 59 min), so the total may
                // fall up to 60 s short of 24 h. Example: card activities summing to 86360 s with
                // no NoData give true.
                dayActivity.CompleteDriverCardActivity = dayActivity.ActivitiesInDay
                    .Where(a => a.EndTime != dayActivity.ActivityDayLocalTimeDate)
                    .All(a => a.DriverCardActivityPresent)
                    && !dayActivity.ActivitiesInDay.Any(a => a.Type == DriverActivity.ActivityTypes.NoData)
                    ? dayActivity.ActivitiesInDay.Sum(a => a.Duration.TotalSeconds) >= 86340
                    : false;
            }

            foreach (var dayActivity in GetDayActivitiesPresent(dayActivities, vehicleActivitiesNoDataDayActivityDates, false))
            {
                // Manually entered Driving, Availability or Work counts as vehicle-backed here and
                // in the completeness test below, so a day holding only such entries can still be
                // vehicle-complete.
                if (dayActivity.ActivitiesInDay.Any(i => (i.VehicleActivityPresent ||
                        (i.ManualEntry &&
                        (i.Type == DriverActivity.ActivityTypes.Driving ||
                        i.Type == DriverActivity.ActivityTypes.Availability ||
                        i.Type == DriverActivity.ActivityTypes.Work)
                        )) &&
                        i.Type != DriverActivity.ActivityTypes.NoData))                    
                    dayActivity.VehicleActivityPresent = true;
                dayActivity.CompleteVehicleActivity = dayActivity.ActivitiesInDay
                    .Where(a => a.EndTime != dayActivity.ActivityDayLocalTimeDate)
                    .All(a => a.VehicleActivityPresent ||
                            (a.ManualEntry &&
                            (a.Type == DriverActivity.ActivityTypes.Driving ||
                            a.Type == DriverActivity.ActivityTypes.Availability ||
                            a.Type == DriverActivity.ActivityTypes.Work)
                            )
                        )
                    && !dayActivity.ActivitiesInDay.Any(a => a.Type == DriverActivity.ActivityTypes.NoData)
                    ? dayActivity.ActivitiesInDay.Sum(a => a.Duration.TotalSeconds) >= 86340
                    : false;
            }

            GetDayActivitiesPresent(dayActivities, manualEntryDates, true).ForEach(i => i.ManualEntry = true);

            return dayActivities;
        }

        /// <summary>
        /// Keeps items whose runtime type is not exactly VehicleSourceDriverActivity, so an
        /// instance of a subclass of it would still pass.
        /// </summary>
        private List<Containers.DriverActivity.DriverActivity> GetDriverCardOnlyActivities(
            IEnumerable<Containers.DriverActivity.DriverActivity> activities)
        {
            return activities.Where(i => i.GetType() != typeof(VehicleSourceDriverActivity)).ToList();
        }

        /// <summary>
        /// Yields the dates of full-day gaps in card-only data between the two UTC bounds. Gaps
        /// found by DiscontinuousActivityFinder are filtered to whole-day ones, expanded into days
        /// and collapsed into a set.
        /// </summary>
        private HashSet<DateTime> GetNoDriverDayActivityDatesInPeriod(List<Containers.DriverActivity.DriverActivity> driverCardOnlyActivities, DateTime startDayOfPeriod, DateTime endDayOfPeriod)
        {
            var activityFinder = new DiscontinuousActivityFinder();
            var discontinuousActivities =
                activityFinder.FindDiscontinuousActivities(
                    driverCardOnlyActivities, startDayOfPeriod, endDayOfPeriod);

            var activityNoData = FilterFullDayDiscontinuousActivities(discontinuousActivities);
            
            var dayActivities = DayActivityCreator.CreateDayActiviesForAllDiscontinuousActivities<DriverDayActivity>(activityNoData);

            return CreateDistinctTimeSequence(dayActivities);
        }

        private HashSet<DateTime> GetManualEntryActivityDates(List<Containers.DriverActivity.DriverActivity> manualEntryOnlyActivities, DateTime endDate)
        {
            var dayList = new List<DriverDayActivity>();

            foreach (var activity in manualEntryOnlyActivities)
            {
                var days = DayActivityCreator.CreateDayActivitiesInScope<DriverDayActivity>(activity.StartTime, activity.EndTime > endDate ? endDate : activity.EndTime);
                dayList.AddRange(days);
            }

            return CreateDistinctTimeSequence(dayList);
        }
    }
}
