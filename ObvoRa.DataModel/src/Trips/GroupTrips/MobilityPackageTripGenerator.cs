/*
 * Builds the list of foreign-trip events (Begin, Finish, ChangeCountry) for one driver and one
 * month from the driver's activities, country-change records, day types and contracts. Run clears
 * the shared _tripItems list and has GenerateForeignTrips fill it for the month. For the last
 * month of a period it may also fill it for the first day of the next month, and it then sorts the
 * list by event time. GenerateForeignTrips trims the range at long NoData or manual-entry
 * stretches and moves the trip ends to working moments around leave days. It then splits the trip
 * at leaves and at long manual rest or NoData stretches. Country changes are added last, because
 * IsInTrip decides whether a change falls inside a trip by reading the Begin and Finish items
 * already in the list.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.RecentEntries;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Trips.GroupTrips
{
    public class MobilityPackageTripGenerator : TripGeneratorBase
    {
        /// <summary>
        /// Output of one Run call; every helper appends to it, and IsInTrip reads it back. Both
        /// GenerateForeignTrips calls in a Run share it, so the next-month pass also sees the
        /// month's Begin and Finish items.
        /// </summary>
        private List<TripItem> _tripItems;
        /// <summary>
        /// Loaded once when the generator is built and passed to every DriverPlaceSelector, which
        /// maps nation codes to Country objects.
        /// </summary>
        private readonly List<Country> _countries;
        private readonly IModelCreator _modelCreator;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public MobilityPackageTripGenerator(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator,
            IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader)
            : base(unitOfWorkFactory, modelCreator, driverPlacesLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _activitiesLoader = activitiesLoader;

            // Copies the dictionary's values into a list held for the generator's lifetime.
            _countries = new List<Country>(new CountriesDictionary(unitOfWorkFactory).Values);
        }

        public override List<TripItem> Run(DateTime month, Driver driver, bool isLastInPeriod)
        {
            // Reset per call, so a generator instance holds no trip items from an earlier driver
            // or month.
            _tripItems = new List<TripItem>();

            // The next-month pass only runs when the month itself produced a trip.
            if (GenerateForeignTrips(month.Date.ToMonthFirstDay(), month.Date.ToMonthLastDayWithHours(), driver, false))
            {
                if (isLastInPeriod)
                {
                    // Here the temporary trip covers just the first day of the next month, from
                    // its start to ToDayLastTime, and only when that day has an active contract or
                    // the driver has no contract at all.
                    if (IsActiveContractInDay(month.Date.AddMonths(1).ToMonthFirstDay(), driver))
                    {
                        GenerateForeignTrips(month.Date.AddMonths(1).ToMonthFirstDay(),
                            month.Date.AddMonths(1).ToMonthFirstDay().ToDayLastTime(), driver, true);
                    }
                }
            }
            // Items are appended out of time order (the final Finish before the manual-entry gaps,
            // country changes last), so the result must be sorted before it is returned.
            _tripItems = _tripItems.OrderBy(x => x.EventDate).ToList();
            return _tripItems;
        }

        /// <summary>
        /// If in checked day there is active contract.
        /// </summary>
        private bool IsActiveContractInDay(DateTime day, Driver driver)
        {
            // A driver with no contract at all is treated as always under contract; otherwise the
            // day needs an active main contract.
            var driverContractReaderModel = _modelCreator.Create<DriverContractReaderModel, Driver>(driver);

            return driverContractReaderModel.FindFirstContract() == null || driverContractReaderModel.FindActiveMainContract(day) != null;
        }

        private bool GenerateForeignTrips(DateTime startTime, DateTime endTime, Driver driver, bool isTemporaryTrip)
        {
            // Whether ChangeCountry items are flagged with generated transit data is decided by
            // configuration; it is passed to AddTripItem only for country changes.
            var useGeneratedToTransitData = _modelCreator.Create<IsGeneratedTripTransitConfiguration>().Value;
            var startDateInUtc = startTime.ConvertToUniversalTime();
            var endDateInUtc = endTime.ConvertToUniversalTime();

            var activities = _activitiesLoader.LoadActivities(driver, startDateInUtc, endDateInUtc, true);
            // Country changes are loaded from 24 hours before the range, so the country at the
            // trip begin can be resolved even if the last border crossing happened before the
            // month started.
            var countryChanges = LoadCountryChanges(driver, startDateInUtc.AddHours(-24), endDateInUtc, activities);

            // Filtered with the untrimmed bounds, so changes inside a trimmed-off NoData stretch
            // remain here; the IsInTrip check further down still drops them.
            var countryChangesInRange = countryChanges.Where(x => x.StartTime >= startDateInUtc && x.EndTime <= endDateInUtc).ToList();

            startDateInUtc = ProcessNoDataOnBegin(startDateInUtc, activities);
            endDateInUtc = ProcessNoDataOnEnd(endDateInUtc, activities);

            // Also rejects a start pushed to DateTime.MaxValue or an end at DateTime.MinValue;
            // either case makes the method return false, so no items are added.
            if (startDateInUtc >= endDateInUtc || startDateInUtc == DateTime.MaxValue || endDateInUtc == DateTime.MinValue)
                return false;

            var defaultCityName = _modelCreator.Create<RecentCityEntry, ConfigurationName>().Value;
            // For a normal month the begin is moved forward past leave days and leading Rest or
            // NoData to the first working moment; a temporary trip keeps the raw range start.
            var beginForeignTripTime = isTemporaryTrip ? startDateInUtc : FindFirstDayAfterLeave(driver, startDateInUtc.ConvertToLocalTime(), activities)?.ConvertToUniversalTime();
            var endForeignTripTime = isTemporaryTrip ? endDateInUtc : FindFirstDayBeforeLeave(driver, endDateInUtc.ConvertToLocalTime(), activities)?.ConvertToUniversalTime();

            // A missing bound or an empty or reversed span means no trip for this range, and Run
            // then skips the next-month pass.
            if (!beginForeignTripTime.HasValue || !endForeignTripTime.HasValue || beginForeignTripTime.Value >= endForeignTripTime.Value)
                return false;

            var placeSelector = new DriverPlaceSelector(countryChanges, _countries);
            // The country is queried one minute past the begin time, so the lookup point lies
            // after any change stamped exactly at that moment.
            var country = placeSelector.GetFirstCountryBeforeTime(beginForeignTripTime.Value.AddMinutes(1));

            _tripItems.Add(AddTripItem(beginForeignTripTime.Value, TripEventEnum.Begin, defaultCityName, activities, country, false, isTemporaryTrip));

            // Returns false when a leave runs up to the trip end; in that case the leave's Finish
            // already closes the trip and no second Finish is added.
            var hasEndTrip = AddGapsForLeaves(driver, beginForeignTripTime.Value, endForeignTripTime.Value, defaultCityName, placeSelector, activities);

            //Add end trip in foreign trip
            if (hasEndTrip)
            {
                var beforeEndTripCountry = placeSelector.GetFirstCountryBeforeTime(endForeignTripTime.Value);
                _tripItems.Add(AddTripItem(endForeignTripTime.Value, TripEventEnum.Finish, defaultCityName,
                    activities, beforeEndTripCountry, false, isTemporaryTrip));
            }

            AddGapsForManualEntries(beginForeignTripTime.Value, endForeignTripTime.Value, defaultCityName,
                placeSelector,
                activities);

            // These two locals suppress repeated ChangeCountry items for the same country within
            // one trip segment.
            Country lastCountry = null;
            DriverPlace previousCountryChange = null;

            foreach (var countryChange in countryChangesInRange)
            {
                // When a Begin item lies between the previously added change and this one, a new
                // segment has started, so the last-known country is reset to the destination of
                // that Begin.
                if (lastCountry != null && previousCountryChange != null &&
                    _tripItems.Any(x =>
                        x.TripEvent == TripEventEnum.Begin && x.EventDate > previousCountryChange.StartTime &&
                        x.EventDate < countryChange.StartTime))
                {
                    lastCountry =
                        _tripItems.First(
                                x =>
                                    x.TripEvent == TripEventEnum.Begin && x.EventDate > previousCountryChange.StartTime &&
                                    x.EventDate < countryChange.StartTime)
                            .DestinationCountry;
                    // Cleared so the reset is applied once per segment; it is re-armed when the
                    // next ChangeCountry item is added.
                    previousCountryChange = null;
                }

                var newCountry = placeSelector.GetCountryByNationCode(countryChange.NationCode);

                // A null newCountry never matches here, so an unknown nation code is not skipped.
                if (newCountry?.Equals(lastCountry) == true)
                    continue;

                // Only changes strictly inside an open Begin..Finish span produce items; changes
                // exactly on a boundary, or after a Begin with no later Finish, are ignored.
                if (IsInTrip(countryChange.StartTime))
                {
                    _tripItems.Add(AddTripItem(countryChange.StartTime, TripEventEnum.ChangeCountry, defaultCityName, activities,
                        newCountry,
                        useGeneratedToTransitData, isTemporaryTrip));
                    lastCountry = newCountry;
                    previousCountryChange = countryChange;
                }
            }

            return true;
        }

        private DateTime ProcessNoDataOnBegin(DateTime beginTime, List<DriverActivity> activities)
        {
            // Trimming is active when either skip flag is set, and once it is active both the
            // NoData rule and the manual-entry rule below are checked.
            if (!_modelCreator.Create<SkipManualEntrisOnAutoTripsConfiguration, ConfigurationName>().Value
                && !_modelCreator.Create<SkipNoDataOnAutoTripsConfiguration, ConfigurationName>().Value)
                return beginTime;

            // Finds the activity that starts at or before the range start, i.e. the one covering
            // it.
            var activityIndex = activities.SortedListGetFirstLessOrEqualStartTimeBased(beginTime);

            if (activityIndex < 0)
                return beginTime;

            var beginActivity = activities[activityIndex];

            // Example: with a limit of 10 hours, a NoData activity running from 00:00 to 14:00 UTC
            // (14 h) moves the start to 14:00; a 9-hour one leaves it unchanged.
            if (beginActivity.Type == DriverActivity.ActivityTypes.NoData &&
                beginActivity.Duration >= new TimeSpan(_modelCreator.Create<MaxNoDataOnAutoTripsConfiguration, ConfigurationName>().Value,
                    0, 0))
            {
                // The limits are whole hours read from configuration; a stretch exactly at the
                // limit is trimmed because the test is "greater or equal".
                return beginActivity.EndTime;
            }
            if (beginActivity.ManualEntry &&
                beginActivity.Duration >= new TimeSpan(_modelCreator.Create<MaxManualEntryOnAutoTripsConfiguration, ConfigurationName>().Value,
                    0, 0))
            {
                return beginActivity.EndTime;
            }

            return beginTime;
        }

        private DateTime ProcessNoDataOnEnd(DateTime endTime, List<DriverActivity> activities)
        {
            if (!_modelCreator.Create<SkipManualEntrisOnAutoTripsConfiguration, ConfigurationName>().Value
                && !_modelCreator.Create<SkipNoDataOnAutoTripsConfiguration, ConfigurationName>().Value)
                return endTime;

            // Uses a strictly-less search, so an activity starting exactly at the range end is not
            // taken as the last one.
            var activityIndex = activities.SortedListGetFirstLessStartTimeBased(endTime);

            if (activityIndex < 0)
                return endTime;

            var endActivity = activities[activityIndex];

            if (endActivity.Type == DriverActivity.ActivityTypes.NoData &&
                endActivity.Duration >= new TimeSpan(_modelCreator.Create<MaxNoDataOnAutoTripsConfiguration, ConfigurationName>().Value,
                    0, 0))
            {
                // The end is pulled back to where the long NoData stretch starts, mirroring the
                // begin trimming.
                return endActivity.StartTime;
            }
            if (endActivity.ManualEntry &&
                endActivity.Duration >= new TimeSpan(_modelCreator.Create<MaxManualEntryOnAutoTripsConfiguration, ConfigurationName>().Value,
                    0, 0))
            {
                return endActivity.StartTime;
            }

            return endTime;
        }

        private bool IsInTrip(DateTime checkDate)
        {
            // Only Begin and Finish items define trip spans; ChangeCountry items are ignored here.
            var tripItems =
                _tripItems.Where(x => x.TripEvent == TripEventEnum.Begin || x.TripEvent == TripEventEnum.Finish)
                    .OrderBy(x => x.EventDate)
                    .ToList();

            var lastTripItem = tripItems.LastOrDefault(x => x.EventDate < checkDate);
            var firstTripItem = tripItems.FirstOrDefault(x => x.EventDate > checkDate);

            // A date that coincides with any Begin or Finish counts as outside the trip.
            var test = tripItems.Any(x => x.EventDate == checkDate);

            // Example: Begin at 03:00 and Finish at 20:00 with a check at 10:00 gives last=Begin
            // and next=Finish, so the result is true; with the next boundary being a Begin, or no
            // later boundary at all, the result is false.
            if (test || lastTripItem == null || firstTripItem == null
                || lastTripItem.TripEvent == TripEventEnum.Finish ||
                firstTripItem.TripEvent == TripEventEnum.Begin)
                return false;

            return true;
        }

        private bool AddGapsForLeaves(Driver driver, DateTime startDateInUtc, DateTime endDateInUtc, string defaultCityName,
            DriverPlaceSelector placeSelector, List<DriverActivity> activities)
        {
            // Days are walked in local calendar dates up to, but not including, the trip's end
            // date.
            var startDateInLocal = startDateInUtc.ConvertToLocalTime().Date;
            var endDateInLocal = endDateInUtc.ConvertToLocalTime().Date;

            var checkDate = startDateInLocal;
            while (checkDate < endDateInLocal)
            {
                // A day is skipped as working when the driver has a contract on it and it is
                // unknown, has type 0, or is not a free-day type; any other day starts a leave.
                var day = _modelCreator.Create<DriverDaysModel, Driver>(driver).Days.FirstOrDefault(x => x.DayLocalDate == checkDate.Date);

                //Day is not freeday and driver has contract
                if (IsActiveContractInDay(checkDate.Date, driver) && (day == null || day.DayType == 0 || !day.DayType.IsFreeDayType()))
                {
                    checkDate = checkDate.AddDays(1);
                    continue;
                }

                // The leave is bounded by the last working moment before the day and the first
                // working moment after it.
                var leaveStartTime = FindFirstDayBeforeLeave(driver, checkDate.ToDayLastTime(), activities);
                var leaveEndTime = FindFirstDayAfterLeave(driver, checkDate, activities);

                // If no working moment is found before the leave, or it lies at or before the trip
                // begin, the scan stops and the caller closes the trip at its normal end.
                if (!leaveStartTime.HasValue || (leaveStartTime >= leaveEndTime) ||
                    leaveStartTime.Value.ConvertToUniversalTime() <= startDateInUtc)
                    return true;

                var startCountry = placeSelector.GetFirstCountryBeforeTime(leaveStartTime.Value.ConvertToUniversalTime());

                _tripItems.Add(AddTripItem(leaveStartTime.Value.ConvertToUniversalTime(), TripEventEnum.Finish,
                    defaultCityName, activities, startCountry));

                // A leave lasting to the trip end leaves the trip closed by this Finish, so false
                // tells the caller not to add its own.
                if (!leaveEndTime.HasValue || (leaveEndTime.Value.ConvertToUniversalTime() >= endDateInUtc))
                    return false;

                // Again queried one minute after the restart, so a change stamped at that moment
                // counts.
                var endCountry = placeSelector.GetFirstCountryBeforeTime(leaveEndTime.Value.ConvertToUniversalTime().AddMinutes(1));

                _tripItems.Add(AddTripItem(leaveEndTime.Value.ConvertToUniversalTime(), TripEventEnum.Begin,
                    defaultCityName, activities, endCountry));
                // Scanning resumes on the restart's date, which skips the days covered by the
                // leave.
                checkDate = leaveEndTime.Value.Date;
            }

            return true;
        }

        /// <summary>
        /// Walks backwards from the given local time, over free days and days without a contract,
        /// to the last working moment. Rest and NoData activities are stepped over backwards.
        /// Returns null when the month start is reached.
        /// </summary>
        private DateTime? FindFirstDayBeforeLeave(Driver driver, DateTime dayEndTime, List<DriverActivity> activities)
        {
            // The day types come from DriverDaysModel; a day missing from it is treated as a
            // working day.
            var days = _modelCreator.Create<DriverDaysModel, Driver>(driver).Days;
            var day = days.FirstOrDefault(x => x.DayLocalDate == dayEndTime.Date);

            //Day is not freeday and driver has contract, use day end time instead
            if (IsActiveContractInDay(dayEndTime, driver))
            {
                if (day == null || day.DayType == 0 ||
                    !day.DayType.IsFreeDayType())
                    return dayEndTime;
            }

            var dayToCheck = dayEndTime;
            var firstDayInMonth = dayToCheck.Date.ToMonthFirstDay();

            // Bounded by the first day of the month of the given time, which is the case that
            // returns null.
            while (dayToCheck >= firstDayInMonth)
            {
                var dayOfActiveContract = IsActiveContractInDay(dayToCheck.Date, driver);
                var dayInLoop = days.FirstOrDefault(x => x.DayLocalDate == dayToCheck.Date);
                if (!dayOfActiveContract || (dayInLoop != null && dayInLoop.DayType.IsFreeDayType()))
                {
                    // Stepping back a whole day keeps the time of day, so it stays at the
                    // end-of-day time it started with.
                    dayToCheck = dayToCheck.AddDays(-1);
                    continue;
                }
                // Activities are held in UTC, so the local time is converted before the search for
                // the activity covering it.
                var startIndex = activities.SortedListGetFirstLessOrEqualStartTimeBased(dayToCheck.ConvertToUniversalTime());

                if (startIndex < 0)
                    return dayToCheck;

                // Example: 12th free and 11th working, with Rest from 18:00 on the 11th preceded
                // by Driving: the 12th is skipped, the walk reaches 11th 23:59, steps back to
                // 18:00, finds Driving, and returns 11th 18:00.
                for (var startActivityIndex = startIndex; startActivityIndex >= 0; startActivityIndex--)
                {
                    var lastActivity = activities[startActivityIndex];

                    if ((lastActivity.Type != DriverActivity.ActivityTypes.NoData) && (lastActivity.Type != DriverActivity.ActivityTypes.Rest))
                        return dayToCheck;

                    // Each Rest or NoData activity moves the candidate to its start, so the result
                    // is where the trailing rest began.
                    dayToCheck = lastActivity.StartTime.ConvertToLocalTime();
                }
            }

            return null;
        }

        private DateTime? FindFirstDayAfterLeave(Driver driver, DateTime dayStartTime, List<DriverActivity> activities)
        {
            var days = _modelCreator.Create<DriverDaysModel, Driver>(driver).Days;
            var day = days.FirstOrDefault(x => x.DayLocalDate == dayStartTime.Date);

            //Day is not freeday and driver has contract, use day start hour instead
            if (IsActiveContractInDay(dayStartTime.Date, driver))
            {
                if (day == null || day.DayType == 0 ||
                    !day.DayType.IsFreeDayType())
                    return dayStartTime;
            }

            var dayToCheck = dayStartTime;
            // Forward search bounded by the last day of the month; unlike the backward search it
            // returns the last candidate rather than null.
            var lastDayInMonth = dayToCheck.Date.ToMonthLastDay();

            while (dayToCheck <= lastDayInMonth)
            {
                var dayOfActiveContract = IsActiveContractInDay(dayToCheck.Date, driver);
                var dayInLoop = days.FirstOrDefault(x => x.DayLocalDate == dayToCheck.Date);

                if (!dayOfActiveContract ||  (dayInLoop != null && dayInLoop.DayType.IsFreeDayType()))
                {
                    // The leave day is skipped by a whole day; called with a midnight time, this
                    // lands on the next midnight.
                    dayToCheck = dayToCheck.AddDays(1);
                    continue;
                }

                var startIndex = activities.SortedListGetFirstLessOrEqualStartTimeBased(dayToCheck.ConvertToUniversalTime());

                if (startIndex < 0)
                    return dayToCheck;

                // Walks forward from the covering activity; each Rest or NoData moves the
                // candidate to its end, so the trip resumes at the first non-rest activity.
                for (; startIndex < activities.Count; startIndex++)
                {
                    var lastActivity = activities[startIndex];

                    if ((lastActivity.Type != DriverActivity.ActivityTypes.NoData) && (lastActivity.Type != DriverActivity.ActivityTypes.Rest))
                        return dayToCheck;

                    dayToCheck = lastActivity.EndTime.ConvertToLocalTime();
                }
            }

            return dayToCheck;
        }

        private void AddGapsForManualEntries(DateTime startDateInUtc, DateTime endDateInUtc, string defaultCityName, DriverPlaceSelector placeSelector,
            List<DriverActivity> activities)
        {
            // The same two skip flags gate gap splitting as gate begin and end trimming.
            if (!_modelCreator.Create<SkipManualEntrisOnAutoTripsConfiguration, ConfigurationName>().Value
                && !_modelCreator.Create<SkipNoDataOnAutoTripsConfiguration, ConfigurationName>().Value)
                return;

            var minimalRestDuration = _modelCreator.Create<MaxManualEntryOnAutoTripsConfiguration, ConfigurationName>().Value;
            var minimalNoDataDuration = _modelCreator.Create<MaxNoDataOnAutoTripsConfiguration, ConfigurationName>().Value;
            var manualEntries = new List<DriverActivity>();

            // Only Rest-type manual entries count. The "greater than" comparison means an entry
            // exactly at the limit does not split the trip, while the begin/end trimming uses
            // "greater or equal".
            if (_modelCreator.Create<SkipManualEntrisOnAutoTripsConfiguration, ConfigurationName>().Value)
                manualEntries.AddRange(activities.Where(x =>
                    x.ManualEntry &&
                    x.Type == DriverActivity.ActivityTypes.Rest
                    && x.StartTime > startDateInUtc && x.EndTime < endDateInUtc &&
                    x.Duration > new TimeSpan(minimalRestDuration, 0, 0)).ToList());

            // NoData stretches count here whether or not they are manual entries, and also only
            // when strictly longer than their limit and strictly inside the trip.
            if (_modelCreator.Create<SkipNoDataOnAutoTripsConfiguration, ConfigurationName>().Value)
                manualEntries.AddRange(activities.Where(x =>
                    x.Type == DriverActivity.ActivityTypes.NoData &&
                    x.StartTime > startDateInUtc && x.EndTime < endDateInUtc &&
                    x.Duration > new TimeSpan(minimalNoDataDuration, 0, 0)).ToList());

            // The Rest entries are checked before the NoData entries; the order does not matter,
            // since IsInTrip sorts the boundaries itself.
            foreach (var manualEntry in manualEntries)
            {
                // Entries starting outside an open trip (for example inside a leave) add nothing.
                if (IsInTrip(manualEntry.StartTime))
                {
                    // The Begin after the gap takes the country one minute past the gap end, and
                    // the Finish takes the country at the gap start, despite the variable names.
                    var beforeTripEndCountry = placeSelector.GetFirstCountryBeforeTime(manualEntry.EndTime.AddMinutes(1));
                    var afterTripEndCountry = placeSelector.GetFirstCountryBeforeTime(manualEntry.StartTime);

                    // Each qualifying gap splits the trip into a Finish at its start and a Begin
                    // at its end.
                    _tripItems.Add(AddTripItem(manualEntry.StartTime, TripEventEnum.Finish,
                        defaultCityName, activities, afterTripEndCountry));

                    _tripItems.Add(AddTripItem(manualEntry.EndTime, TripEventEnum.Begin,
                        defaultCityName, activities, beforeTripEndCountry));
                }
            }
        }
    }
}
