/*
 * Builds trip exclusion events for one month of a driver from manual work and no-data activities.
 * Run takes the qualifying activities in time order. It opens an exclusion at the month start and
 * closes it when the first activity begins. It then brackets gaps longer than three hours and
 * finally opens an exclusion after the last activity that ends at the month end. Countries come
 * from a selector over country changes. Instants already used as event dates by previous trip
 * items get no new events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.RecentEntries;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Trips.GroupTrips
{
    public class WeeksTripByManualEntriesForMonthGenerator : TripGeneratorBase
    {
        private List<TripItem> _tripItems;
        private readonly TimeSpan _manualEntryMinDuration;
        private readonly Factories.IModelCreator _modelCreator;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly Containers.DriverActivity.IDriverActivityForActiveVehicleValidator _activityForActiveVehicleValidator;
        /// <summary>
        /// Empty unless passed to the first constructor.
        /// </summary>
        private List<TripItem> _previousTripItems;

        public WeeksTripByManualEntriesForMonthGenerator(
            TimeSpan manualEntryMinDuration,
            IUnitOfWorkFactory unitOfWorkFactory,
            Factories.IModelCreator modelCreator,
            IActivitiesLoader activitiesLoader,
            IDriverPlacesLoader driverPlacesLoader,
            Containers.DriverActivity.IDriverActivityForActiveVehicleValidator activityForActiveVehicleValidator,
            List<TripItem> previousTripItems)
            :this(
                 manualEntryMinDuration,
                 unitOfWorkFactory,
                 modelCreator,
                 activitiesLoader,
                 driverPlacesLoader,
                 activityForActiveVehicleValidator)
        {
            _previousTripItems = previousTripItems;
        }

        public WeeksTripByManualEntriesForMonthGenerator(
            TimeSpan manualEntryMinDuration,
            IUnitOfWorkFactory unitOfWorkFactory,
            Factories.IModelCreator modelCreator,
            IActivitiesLoader activitiesLoader,
            IDriverPlacesLoader driverPlacesLoader,
            Containers.DriverActivity.IDriverActivityForActiveVehicleValidator activityForActiveVehicleValidator)
            : base(unitOfWorkFactory, modelCreator, driverPlacesLoader)
        {
            _modelCreator = modelCreator;
            _activitiesLoader = activitiesLoader;
            _activityForActiveVehicleValidator = activityForActiveVehicleValidator;
            _manualEntryMinDuration = manualEntryMinDuration;
            _previousTripItems = new List<TripItem>();
        }

        public override List<TripItem> Run(DateTime month, Driver driver, bool isLastInPeriod)
        {
            _tripItems = new List<TripItem>();

            // The window runs from the month's first day to its last day with hours, converted to
            // UTC. Every later comparison uses these bounds.
            DateTime startDateInUtc = month.Date.ToMonthFirstDay().ConvertToUniversalTime();
            DateTime endDateInUtc = month.Date.ToMonthLastDayWithHours().ConvertToUniversalTime();

            var allActivities = _activitiesLoader.LoadActivities(driver, startDateInUtc, endDateInUtc, true);

            // Gaps of up to three hours, inclusive, between qualifying activities are ignored.
            var maxTimeDifferenceInNotEventsMargin = new TimeSpan(3, 0, 0);

            var previousEventsTimes = new HashSet<DateTime>(_previousTripItems.Where(x => x.EventDate.HasValue).Select(x => x.EventDate.Value));
            // Keeps an activity that ends inside the window or starts after its start and no later
            // than its end, lasts at least the minimum, and is manual work or no-data. An activity
            // that starts before the window and ends after it matches neither time test.
            var activities =
                allActivities
                    .Where(
                        x =>
                            (x.EndTime >= startDateInUtc && x.EndTime < endDateInUtc) ||
                            (x.StartTime > startDateInUtc && x.StartTime <= endDateInUtc))
                    .Where(x => x.Duration >= _manualEntryMinDuration && ((x.ManualEntry && x.Type == DriverActivity.ActivityTypes.Work) || x.Type == DriverActivity.ActivityTypes.NoData))
                    .OrderBy(x => x.StartTime)
                    .ThenBy(x => x.EndTime)
                    .ToList();
            var recentEntry = _modelCreator.Create<RecentCityEntry, ConfigurationName>().Value;
            // While required is false, the exclusion opened at the month start is still open, so
            // the next long gap adds only its end.
            bool required = true;
            bool addedLastEvent = false;
            // Country changes are loaded from 24 hours before the window so that the country in
            // force at the month start can be resolved.
            var driverPlaceSelector = new Models.Drivers.DriverPlaceSelector(LoadCountryChanges(driver, startDateInUtc.AddHours(-24), endDateInUtc, allActivities), Countries.ToList());

            //1st day, starting from 00:00
            if (previousEventsTimes.Contains(startDateInUtc) == false)
            {
                Country country = driverPlaceSelector.GetFirstCountryBeforeTime(startDateInUtc.AddMinutes(1));
                _tripItems.Add(AddTripItem(startDateInUtc, TripEventEnum.TripExclusionStart, recentEntry, allActivities, country, requireCountry: false));

                Country newCountry = driverPlaceSelector.GetFirstCountryBeforeTime(startDateInUtc.AddMinutes(1));
                // The change-country event is placed one minute after the opening exclusion and
                // carries the destination only when a country is known.
                if (newCountry != null)
                {
                    TripItem enterCountry = AddTripItem(startDateInUtc.AddMinutes(1), TripEventEnum.ChangeCountry, recentEntry, allActivities, null, requireCountry: false);
                    enterCountry.DestinationCountry = newCountry;
                    _tripItems.Add(enterCountry);
                }

                // If the first activity starts after the window start, the opening exclusion ends
                // there. With no activities, or one already running at the start, it stays open.
                if (activities.Any() && activities.First().StartTime > startDateInUtc)
                {
                    Country destinationCountry = driverPlaceSelector.GetFirstCountryBeforeTime(activities.First().StartTime.AddMinutes(1));
                    _tripItems.Add(AddTripItem(activities.First().StartTime, TripEventEnum.TripExclusionEnd, recentEntry, allActivities, destinationCountry, requireCountry: false));
                }
                else
                {
                    required = false;
                }
            }

            //middle, crossing each start and end of activity to check if they are too late
            for (int index = 0; index < activities.Count - 1; index++)
            {
                DateTime first = activities[index].EndTime;
                DateTime second = activities[index + 1].StartTime;
                // Example: an activity ends 08:00 and the next starts 10:30, a 2.5 hour gap, which
                // is skipped; an 11:30 start gives 3.5 hours and is examined.
                if (second - first <= maxTimeDifferenceInNotEventsMargin)
                    continue;
                // A negative index is treated as none found. Otherwise the gap only counts when
                // the activity at that index is for the active vehicle.
                var itemOfSecondActivity = allActivities.SortedListGetFirstGreatOrEqualStartTimeBased(first);

                //if all missing time is longer than margin we will add trip events
                if ((itemOfSecondActivity < 0 || _activityForActiveVehicleValidator.IsActivityForActiveVehicle(allActivities[itemOfSecondActivity])))
                {
                    if (itemOfSecondActivity >= 0)
                    {
                        // A work or no-data activity moves the gap start to its end; any other
                        // type moves it to its start.
                        if (allActivities[itemOfSecondActivity].Type == DriverActivity.ActivityTypes.NoData || allActivities[itemOfSecondActivity].Type == DriverActivity.ActivityTypes.Work)
                        {
                            first = allActivities[itemOfSecondActivity].EndTime;
                        }
                        else
                        {
                            first = allActivities[itemOfSecondActivity].StartTime;
                        }
                    }

                    if (first >= second)
                        continue;

                    // If either edge of the gap is an instant already used by previous trip items,
                    // the whole gap is dropped.
                    if (previousEventsTimes.Contains(first) || previousEventsTimes.Contains(second))
                        continue;

                    if (required)
                    {
                        Country country = driverPlaceSelector.GetFirstCountryBeforeTime(first.AddMinutes(1));
                        _tripItems.Add(AddTripItem(first, TripEventEnum.TripExclusionStart, recentEntry, allActivities, country, requireCountry: false));
                    }

                    // When the next activity is the last one and runs past the month end, no
                    // exclusion end is added, and the final section adds no start after it.
                    if (index + 1 == activities.Count - 1 && activities[index + 1].EndTime > endDateInUtc)
                        addedLastEvent = true;
                    else
                        _tripItems.Add(AddTripItem(second, TripEventEnum.TripExclusionEnd, recentEntry, allActivities, driverPlaceSelector.GetFirstCountryBeforeTime(second.AddMinutes(1)), requireCountry: false));

                    required = true;
                }
            }

            //last day, ending at 23:59
            if (previousEventsTimes.Contains(endDateInUtc) == false)
            {
                // An exclusion starts at the last activity's end and closes at the window's last
                // instant.
                if (activities.Any() && !addedLastEvent)
                    _tripItems.Add(AddTripItem(activities.Last().EndTime, TripEventEnum.TripExclusionStart, recentEntry, allActivities, driverPlaceSelector.GetFirstCountryBeforeTime(activities.Last().EndTime.AddMinutes(1)), requireCountry: false));
                _tripItems.Add(AddTripItem(endDateInUtc, TripEventEnum.TripExclusionEnd, recentEntry, allActivities, driverPlaceSelector.GetFirstCountryBeforeTime(endDateInUtc.AddMinutes(1)), requireCountry: false));
            }

            // OrderBy is stable, so items with equal dates keep the order in which they were
            // added.
            _tripItems = _tripItems.OrderBy(x => x.EventDate).ToList();
            return _tripItems;
        }
    }
}
