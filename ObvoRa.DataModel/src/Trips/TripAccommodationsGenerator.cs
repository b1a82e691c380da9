using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Activities;
using static ObvoRa.DataModel.Configurations.GenerateTripAccommodationsConfiguration;
using static ObvoRa.DataModel.Configurations.TripAccomodationCountrySourceConfiguration;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Trips
{
    public class TripAccommodationsGenerator
    {
        /// <summary>
        /// Generation mode; the code distinguishes True, OnlyForValidRests and OnlyForPolishRests,
        /// which change first-day handling, the minimal-rest requirement, weekly-rest skipping and
        /// whether foreign accommodations are added.
        /// </summary>
        private readonly GenerateTripAccommodations _generationMode;
        /// <summary>
        /// Delegation takes country changes only from trip items, Card only from card places, and
        /// any other value merges both; DestinationCountry and DestinationCountryWithoutPoland also
        /// replace the found country with the trip destination.
        /// </summary>
        private readonly CountrySource _countrySourceConfiguration;
        /// <summary>
        /// Length a rest must reach in OnlyForValidRests mode; it also stops a final short window
        /// whose covering rests are all shorter than it.
        /// </summary>
        private readonly TimeSpan _minimalRestForAccommodation;
        /// <summary>
        /// When set, a homeland accommodation needs at least six hours of rest inside the 21:00 to
        /// 07:00 night windows, and candidate rests failing that are ignored when the deciding rest
        /// is picked.
        /// </summary>
        private readonly bool _addAccommodationOnlyForValidPolishRestConfiguration;
        /// <summary>
        /// When true, ferry or train rests never cause a window to be skipped.
        /// </summary>
        private readonly bool _addAccommodationForFerryTrain;
        /// <summary>
        /// When set together with mode True or OnlyForValidRests, a finished rest reaching the
        /// weekly regular rest length produces no accommodation.
        /// </summary>
        private readonly bool _skipRegularRestForAccommodations;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly IDriverContractReaderModel _contractReader;

        /// <summary>
        /// A rest that began less than this long before a window start dates its accommodation to
        /// the rest's own start day.
        /// </summary>
        private static readonly TimeSpan StandardAccommodationDuration = new TimeSpan(11, 0, 0);

        /// <summary>
        /// Rests shorter than three hours are never chosen as the deciding rest.
        /// </summary>
        private static readonly TimeSpan MinimalAccommodationDuration = new TimeSpan(3, 0, 0);

        /// <summary>
        /// Driver whose activities, places and contracts are loaded.
        /// </summary>
        private readonly Containers.Driver.Driver _driver;

        /// <summary>
        /// Set by every public entry point; AddAccomodation and GenerateAccommodationForDate use it
        /// to override the found country, and an Id of 0 counts as no destination.
        /// </summary>
        private Country _tripDestinationCountry;
        /// <summary>
        /// Trip bounds in local time, set by the loop and used to trim rests before night hours are
        /// counted.
        /// </summary>
        private DateTime _tripStartTimeInLocal;
        private DateTime _tripEndTimeInLocal;

        private readonly CountriesDictionary _countriesDictionary;
        /// <summary>
        /// Filled by the loop and returned as is; it is cleared on each run, so a caller that kept
        /// an earlier result sees it emptied by the next call, and IsValidPolishAccommodation reads
        /// its last item to detect consecutive accommodations on one rest.
        /// </summary>
        private readonly List<TripAccommodation> _generatedAccomodations;

        /// <summary>
        /// Merged rest and no-data periods with exclusions cut out, ordered by start; rebuilt at
        /// the start of each loop run and queried by the window checks through
        /// SortedListGetEventsBetweenCovering.
        /// </summary>
        private List<DriverActivity> _allRestInPeriod;

        /// <summary>
        /// Stores configuration and collaborators; the countries dictionary and the contract reader
        /// are built here from the unit of work factory, so one instance serves one driver.
        /// </summary>
        public TripAccommodationsGenerator(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory, IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader, Containers.Driver.Driver driver, CountrySource countrySourceConfiguration, bool addAccommodationOnlyForValidPolishRestConfiguration, GenerateTripAccommodations generationMode, TimeSpan minimalRestForAccommodation, bool addAccommodationForFerryTrain, bool skipRegularRestForAccommodations)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _countrySourceConfiguration = countrySourceConfiguration;
            _addAccommodationOnlyForValidPolishRestConfiguration = addAccommodationOnlyForValidPolishRestConfiguration;
            _minimalRestForAccommodation = minimalRestForAccommodation;
            _generationMode = generationMode;
            _addAccommodationForFerryTrain = addAccommodationForFerryTrain;
            _skipRegularRestForAccommodations = skipRegularRestForAccommodations;

            _driver = driver;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;

            _countriesDictionary = new CountriesDictionary(unitOfWorkFactory);
            _generatedAccomodations = new List<TripAccommodation>();
            _contractReader = new DriverContractReaderModel(unitOfWorkFactory, driver);
        }

        /// <summary>
        /// Entry point for a whole trip: trip item times are UTC here and are converted to local
        /// before the loop, exclusions come from the trip's exclusion events, and the trip
        /// destination drives country overrides.
        /// </summary>
        public IList<TripAccommodation> GenerateAccommodations(Trip trip, DateTime calculateDate)
        {
            // Ties on event date are broken by EventTypeOrder, so that order also decides which
            // Begin or Finish item comes first.
            var items = trip.TripItems.OrderBy(x => x.EventDate).ThenBy(x => x.EventTypeOrder).ToList();
            // Selecting the nullable EventDate makes FirstOrDefault yield null both when no Begin
            // item exists and when its date is empty.
            var startDate = items.Where(x => x.TripEvent == TripEventEnum.Begin).Select(x => x.EventDate).FirstOrDefault();
            var finishDate = items.Where(x => x.TripEvent == TripEventEnum.Finish).Select(x => x.EventDate).FirstOrDefault();

            if(!startDate.HasValue || !finishDate.HasValue)
            {
                /*Sometimes we could be trying to calculate accomodations for not ended trip. 
                 * For example when someone is editing trip with termination event. Edit event about correction from 07.11.2018 */
                return new List<TripAccommodation>();
            }

            _tripDestinationCountry = trip.DestinationCountry;
            var exclusions = GetExclusions(finishDate.Value, trip);
            // Activities that end before the trip start are dropped, while ones overlapping the
            // start are kept.
            var activities = _activitiesLoader.LoadActivities(_driver, startDate.Value, finishDate.Value, true).Where(x => x.EndTime >= startDate.Value).ToList();
            // Country changes and activities use UTC bounds, while the loop receives local trip
            // bounds.
            return GenerateAccommodations(calculateDate, startDate.Value.ConvertToLocalTime(), finishDate.Value.ConvertToLocalTime(), GetCountryChanges(items, startDate.Value, finishDate.Value, activities), activities, exclusions);
        }

        /// <summary>
        /// Builds one accommodation for a given UTC instant without the per-window rest checks of
        /// the loop; it returns null when the items lack Begin or Finish or when the instant falls
        /// outside them.
        /// </summary>
        public TripAccommodation GenerateAccommodationForDate(DateTime accommodationDateTimeInUtc, List<TripItem> tripItems, Country destinationCountry, DateTime calculateDate, List<DriverActivity> activitiesForPeriod)
        {
            var items = tripItems.OrderBy(x => x.EventDate).ThenBy(x => x.EventTypeOrder).ToList();
            _tripDestinationCountry = destinationCountry;
            DateTime? startDate = items.Where(x => x.TripEvent == TripEventEnum.Begin).Select(x => x.EventDate).FirstOrDefault();
            DateTime? finishDate = items.Where(x => x.TripEvent == TripEventEnum.Finish).Select(x => x.EventDate).FirstOrDefault();

            if (!startDate.HasValue || !finishDate.HasValue)
            {
                return null;
            }

            if (accommodationDateTimeInUtc < startDate.Value || accommodationDateTimeInUtc > finishDate.Value)
            {
                return null;
            }

            _tripDestinationCountry = destinationCountry;


            var countryChanges = GetCountryChanges(items, startDate.Value, finishDate.Value, activitiesForPeriod);
            // The country is the last change at or before the instant in local time, or the
            // homeland when there is none.
            var countryForDay = FindCountryForDate(accommodationDateTimeInUtc.ConvertToLocalTime(), countryChanges);
            // Only a rest or no-data activity containing the instant counts; when none does, the
            // null-propagated duration compares as false and IsOnRegularRest stays false.
            var currentDayRest = activitiesForPeriod.FirstOrDefault(x => (x.Type == DriverActivity.ActivityTypes.Rest || x.Type == DriverActivity.ActivityTypes.NoData) && x.StartTime <= accommodationDateTimeInUtc && x.EndTime > accommodationDateTimeInUtc);

            // Only CountrySource.DestinationCountry overrides here, and a homeland country is
            // kept, so a day found in the homeland stays homeland even with a foreign destination.
            if (_countrySourceConfiguration == CountrySource.DestinationCountry)
            {
                if (_tripDestinationCountry != null && _tripDestinationCountry.Id != 0 && !Equals(countryForDay, _countriesDictionary.Homeland))
                {
                    countryForDay = _tripDestinationCountry;
                }
            }

            return new TripAccommodation
            {
                IsNotifying = false,
                Date = accommodationDateTimeInUtc.ConvertToLocalTime().Date,
                AccommodationStartDate = accommodationDateTimeInUtc,
                RateDate = calculateDate,
                Country = countryForDay,
                IsOnRegularRest = currentDayRest?.Duration >= WeeklyRegularRestActivity.WeeklyRegularRestTime
            };
        }

        /// <summary>
        /// Entry point for an explicit local range and item list: activities are loaded for the UTC
        /// equivalent of the range, no exclusions apply, and alwaysAddAccomodationForOneDayTrip is
        /// true so a range under 24 hours is not cut short by the nine-hour rest test.
        /// </summary>
        public IList<TripAccommodation> GenerateAccommodations(DateTime startDateInLocalTime, DateTime endDateInLocalTime,
            List<TripItem> items, DateTime calculateDate, Country destinationCountry)
        {
            _tripDestinationCountry = destinationCountry;
            items = items.OrderBy(x => x.EventDate).ThenBy(x => x.EventTypeOrder).ToList();
            var activities = _activitiesLoader.LoadActivities(_driver, startDateInLocalTime.ConvertToUniversalTime(), endDateInLocalTime.ConvertToUniversalTime(), true);
            return GenerateAccommodations(calculateDate, startDateInLocalTime, endDateInLocalTime, GetCountryChanges(items, startDateInLocalTime.ConvertToUniversalTime(), endDateInLocalTime.ConvertToUniversalTime(), activities), activities, null, true);
        }

        /// <summary>
        /// Walks windows from startDate to finishDate, both local, and fills
        /// _generatedAccomodations; exclusions may be null, and then they remove nothing.
        /// </summary>
        private IList<TripAccommodation> GenerateAccommodations(DateTime calculateDate, DateTime startDate, DateTime finishDate,
            List<CountryChange> countryChanges, List<DriverActivity> activities, List<Exclusion> exclusions = null, bool alwaysAddAccomodationForOneDayTrip = false)
        {
            _generatedAccomodations.Clear();

            _tripStartTimeInLocal = startDate;
            _tripEndTimeInLocal = finishDate;

            // Windows are anchored at the trip start time, not at midnight: a trip starting Monday
            // 08:00 is checked from Monday 08:00 to Tuesday 08:00, then from Tuesday 08:00 on,
            // with the last window clipped to finishDate.
            var accommodationDayStartTimeInLocal = startDate;

            // The rest list must exist before CanCheckAccomodationForDay and the other window
            // checks run, since they query it.
            _allRestInPeriod = GetAllRestInPeriod(activities, finishDate.ConvertToUniversalTime(), exclusions);

            var isFirstDay = true;
            // The loop ends through this date test, through CanCheckAccomodationForDay returning
            // false, or through the short-trip return below.
            while (accommodationDayStartTimeInLocal.Date <= finishDate.Date)
            {
                // Returning here instead of skipping ends generation for all later windows.
                if (!CanCheckAccomodationForDay(accommodationDayStartTimeInLocal, finishDate, isFirstDay))
                {
                    return _generatedAccomodations;
                }

                // Only the very first window may bypass the checks in OnlyForValidRests mode.
                isFirstDay = false;
                // A start in an invalid local time is moved one hour forward before it is
                // converted to UTC.
                accommodationDayStartTimeInLocal = ProcessInvalidLocalDate(accommodationDayStartTimeInLocal);
                var accommodationDayEndInLocal = GetDayEndDate(accommodationDayStartTimeInLocal, finishDate);

                // Window bounds are converted to UTC because rests, exclusions and activity times
                // are held in UTC.
                var accommodationDayStartTimeInUtc = accommodationDayStartTimeInLocal.ConvertToUniversalTime();
                var accommodationDayEndTimeInUtc = accommodationDayEndInLocal.ConvertToUniversalTime();

                var exclusionDurationInDay = CalculateExclusionTimeInDay(accommodationDayStartTimeInUtc,
                    accommodationDayEndTimeInUtc, exclusions);

                var ferryTrainRest = ShouldSkipAccomodationForDay(accommodationDayStartTimeInUtc, accommodationDayEndTimeInUtc);

                // A window is skipped when it holds a qualifying ferry or train rest or when
                // exclusions cover more than half of it; for a full 24-hour window, 13 excluded
                // hours exceed the 12-hour half and skip it, while 12 do not.
                if (ferryTrainRest != null ||
                    exclusionDurationInDay.Ticks > ((accommodationDayEndTimeInUtc - accommodationDayStartTimeInUtc).Ticks / 2))
                {
                    accommodationDayStartTimeInLocal = accommodationDayStartTimeInLocal.AddDays(1);

                    // After a ferry or train rest the next window starts at that rest's end, so
                    // days inside the crossing are not examined again and the anchor moves to the
                    // crossing end.
                    if (ferryTrainRest != null && accommodationDayStartTimeInLocal < ferryTrainRest.EndTime.ConvertToLocalTime())
                    {
                        accommodationDayStartTimeInLocal = ferryTrainRest.EndTime.ConvertToLocalTime();
                    }
                }
                else
                {
                    // The deciding rest may be null when no rest of at least three hours covers
                    // the window; IsRestValidForAccommodation then rejects it.
                    var activityForCountryCheck = GetActivityForCountryCheck(accommodationDayStartTimeInUtc, accommodationDayEndTimeInUtc, startDate, countryChanges);

                    // With no valid rest the window is passed over; continue also bypasses the
                    // follow-up loop for long rests.
                    if (!IsRestValidForAccommodation(activityForCountryCheck, accommodationDayStartTimeInUtc, accommodationDayEndTimeInUtc))
                    {
                        accommodationDayStartTimeInLocal = accommodationDayStartTimeInLocal.AddDays(1);
                        continue;
                    }

                    // For trips under 24 hours, unless the caller forces it, a deciding rest
                    // covering less than nine hours of the window stops generation entirely; for
                    // example, a 20-hour trip whose rest overlaps the window by 6 hours returns
                    // whatever was added so far.
                    if (!alwaysAddAccomodationForOneDayTrip && finishDate - startDate < new TimeSpan(24, 0, 0))
                    {
                        if(GetRestDurationInPeriod(activityForCountryCheck, accommodationDayStartTimeInUtc, accommodationDayEndTimeInUtc) < new TimeSpan(9, 0, 0))
                        {
                            return _generatedAccomodations;
                        }
                    }

                    // The check date is a local time inside the rest at which the country is
                    // looked up.
                    var countryCheckDate = GetCountryCheckDateFromRest(activityForCountryCheck, accommodationDayStartTimeInLocal, accommodationDayEndInLocal, startDate);
                    var countryForDate = FindCountryForDate(countryCheckDate, countryChanges);
                    var currentAccomodationDate = GetAccommodationDate(activityForCountryCheck, accommodationDayStartTimeInUtc);
                    // A homeland result triggers a later check time, so that a foreign country
                    // entered during the evening or night of the rest can be found instead.
                    if (countryForDate?.Homeland == true)
                    {
                        countryCheckDate = ProcessCheckDateForHomeland(countryCheckDate, currentAccomodationDate, accommodationDayEndInLocal, activityForCountryCheck, countryChanges);
                        countryForDate = FindCountryForDate(countryCheckDate, countryChanges);
                    }

                    // The accommodation start is never earlier than the window start.
                    var accomodationStartDate = GetAccommodtionStartDateFromCountryCheckDate(countryCheckDate, accommodationDayStartTimeInUtc);

                    // The first accommodation on a rest passes isSecondAccommodationOnRest as
                    // false, so the previous night is always counted for it.
                    AddAccomodation(currentAccomodationDate, activityForCountryCheck, calculateDate, countryForDate, accomodationStartDate, false, accommodationDayStartTimeInLocal);
                    accommodationDayStartTimeInLocal = accommodationDayStartTimeInLocal.AddDays(1);

                    var skipWhile = true;

                    // Follow-up loop: while the same rest keeps going, later windows on it may
                    // receive further accommodations flagged as second accommodations, and windows
                    // it fully covers are stepped over.
                    while (skipWhile)
                    {
                        // Stops when the computed start fell outside the rest, when the rest is a
                        // ferry or train crossing, or when the next window cannot be checked; the
                        // start is tested even if AddAccomodation stored no record.
                        if (!IsAddedAccommodationOnRest(activityForCountryCheck, accomodationStartDate) || activityForCountryCheck.FerryTrainCrossing || !CanCheckAccomodationForDay(accommodationDayStartTimeInLocal, finishDate, false))
                        {
                            skipWhile = false;
                        }

                        if (skipWhile)
                        {
                            skipWhile = false;
                            accommodationDayStartTimeInLocal = ProcessInvalidLocalDate(accommodationDayStartTimeInLocal);
                            accommodationDayEndInLocal = GetDayEndDate(accommodationDayStartTimeInLocal, finishDate);
                            accommodationDayStartTimeInUtc = accommodationDayStartTimeInLocal.ConvertToUniversalTime();
                            accommodationDayEndTimeInUtc = accommodationDayEndInLocal.ConvertToUniversalTime();

                            // Another accommodation on the rest needs a window without a ferry or
                            // train skip and, among other tests in
                            // CanAddAnotherAccommodationOnRest, 29 hours of rest in the clipped
                            // span.
                            if (ShouldSkipAccomodationForDay(accommodationDayStartTimeInUtc, accommodationDayEndTimeInUtc) == null && CanAddAnotherAccommodationOnRest(activityForCountryCheck, accommodationDayStartTimeInLocal, accommodationDayEndInLocal))
                            {
                                // The previous accommodation start plus one day is offered as the
                                // check time, which keeps follow-up accommodations 24 hours apart
                                // while that time still lies in the rest and the window.
                                countryCheckDate = GetCountryCheckDateFromRest(activityForCountryCheck, accommodationDayStartTimeInLocal, accommodationDayEndInLocal, startDate, _generatedAccomodations.LastOrDefault()?.AccommodationStartDate?.ConvertToLocalTime());
                                countryForDate = FindCountryForDate(countryCheckDate, countryChanges);
                                currentAccomodationDate = GetAccommodationDate(activityForCountryCheck, accommodationDayStartTimeInUtc);

                                if (countryForDate?.Homeland == true)
                                {
                                    countryCheckDate = ProcessCheckDateForHomeland(countryCheckDate, currentAccomodationDate, accommodationDayEndInLocal, activityForCountryCheck, countryChanges);
                                    countryForDate = FindCountryForDate(countryCheckDate, countryChanges);
                                }

                                accomodationStartDate = GetAccommodtionStartDateFromCountryCheckDate(countryCheckDate, accommodationDayStartTimeInUtc);
                                AddAccomodation(currentAccomodationDate, activityForCountryCheck, calculateDate, countryForDate, accomodationStartDate, true, accommodationDayStartTimeInLocal);
                                accommodationDayStartTimeInLocal = accommodationDayStartTimeInLocal.AddDays(1);
                                skipWhile = true;
                            }
                            else if (activityForCountryCheck.EndTime.ConvertToLocalTime() > accommodationDayStartTimeInLocal.AddDays(1))
                            {
                                // The rest outlasts the next window as well, so that window is
                                // stepped over and the follow-up loop tests again with the same
                                // start.
                                accommodationDayStartTimeInLocal = accommodationDayStartTimeInLocal.AddDays(1);
                                skipWhile = true;
                            }
                            else if (activityForCountryCheck.EndTime.ConvertToLocalTime() > accommodationDayStartTimeInLocal)
                            {
                                // The rest ends inside this window, so the outer loop resumes at
                                // the rest end and the window anchor moves there.
                                accommodationDayStartTimeInLocal = activityForCountryCheck.EndTime.ConvertToLocalTime();
                            }
                        }
                    }
                }
            }

            return _generatedAccomodations;
        }

        /// <summary>
        /// Moves a homeland check time later within the rest. The night probe is 03:00 on the day
        /// after the accommodation date, clamped to the rest and window. If the latest change to a
        /// foreign country up to that probe comes after the current check time, the result is one
        /// hour after that change; otherwise 21:00 on the accommodation date is used if it is
        /// later. Example: check 17:30, rest 17:00 to 06:00 and a foreign change at 22:00 give
        /// 23:00; without the change the result is 21:00.
        /// </summary>
        private DateTime ProcessCheckDateForHomeland(DateTime countryCheckDate, DateTime accommodationDate, DateTime accommodationDayEndInLocal, DriverActivity rest, List<CountryChange> countryChanges)
        {
            if (rest == null)
            {
                return countryCheckDate;
            }

            var tempRestEndDate = new DateTime(accommodationDate.Year, accommodationDate.Month,
                accommodationDate.Day, 21, 0, 0);
           
            // 21:00 plus six hours is the night probe at 03:00 the next day.
            var dateToCheckWhenRestStartseInLocal = EnsureDateFitInRestAndDay(tempRestEndDate.AddHours(6), rest, accommodationDayEndInLocal);

            var polandChangeDate = GetDateForNotHomelandCountryChangeBeforeDate(countryCheckDate, dateToCheckWhenRestStartseInLocal, countryChanges);

            if (polandChangeDate.HasValue && polandChangeDate.Value > countryCheckDate)
            {
                return EnsureDateFitInRestAndDay(polandChangeDate.Value.AddHours(1), rest, accommodationDayEndInLocal);
            }
            
            if (tempRestEndDate > countryCheckDate)
            {
                return EnsureDateFitInRestAndDay(tempRestEndDate, rest, accommodationDayEndInLocal);
            }

            return countryCheckDate;
        }

        /// <summary>
        /// Clamps a local time into the rest and the window: past the rest end it becomes 20
        /// minutes before the rest end, and past the window end 20 minutes before the window end,
        /// the second test applying after the first. Example: a probe at 03:00 with a rest ending
        /// 01:00 and a window ending 08:00 gives 00:40.
        /// </summary>
        private DateTime EnsureDateFitInRestAndDay(DateTime dateToCheckInLocal, DriverActivity rest, DateTime dayEndTimeInLocal)
        {
            if (rest != null && dateToCheckInLocal > rest.EndTime.ConvertToLocalTime())
            {
                dateToCheckInLocal = rest.EndTime.AddMinutes(-20).ConvertToLocalTime();
            }

            if (dateToCheckInLocal > dayEndTimeInLocal)
            {
                dateToCheckInLocal = dayEndTimeInLocal.AddMinutes(-20);
            }

            return dateToCheckInLocal;
        }
        
        /// <summary>
        /// Decides whether a rest reaching into this window supports a further accommodation. The
        /// rest is clipped to the span from one day before the window start to the window end; it
        /// must cross a calendar date, reach at least 04:00 of the window start date and span 18
        /// plus 11, that is 29, hours. Example: for a window from Tue 08:00 to Wed 08:00, a rest
        /// from Sun 20:00 to Tue 12:00 clips to Mon 08:00 to Tue 12:00, which is 28 hours and
        /// fails, while an end at Tue 14:00 gives 30 hours and passes.
        /// </summary>
        private bool CanAddAnotherAccommodationOnRest(DriverActivity rest, DateTime accommodationDayStartTimeInLocal, DateTime accommodationDayEndInLocal)
        {
            var minimalTimeBeforeEndOfRest = new TimeSpan(11, 0, 0);
            var minimalAccommodationDurationPlusRestStart = new TimeSpan(18, 0, 0);

            var yesterday = accommodationDayStartTimeInLocal.AddDays(-1);

            var restStartTime = rest.StartTime.ConvertToLocalTime();
            var restEndTime = rest.EndTime.ConvertToLocalTime();
            if (restStartTime < yesterday)
            {
                restStartTime = yesterday;
            }

            if (restEndTime > accommodationDayEndInLocal)
            {
                restEndTime = accommodationDayEndInLocal;
            }

            if (restStartTime.Date == restEndTime.Date)
            {
                return false;
            }

            if (restEndTime < (accommodationDayStartTimeInLocal.Date + new TimeSpan(4, 0, 0)))
            {
                return false;
            }

            if (restStartTime + minimalAccommodationDurationPlusRestStart + minimalTimeBeforeEndOfRest > restEndTime)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts the local check time, shifted past an invalid hour, to UTC and raises it to the
        /// window start when earlier.
        /// </summary>
        private DateTime GetAccommodtionStartDateFromCountryCheckDate(DateTime countryCheckDate, DateTime accommodationDayStartTimeInUtc)
        {
            var currentAccomodationDate = ProcessInvalidLocalDate(countryCheckDate).ConvertToUniversalTime();
            if (currentAccomodationDate < accommodationDayStartTimeInUtc)
            {
                currentAccomodationDate = accommodationDayStartTimeInUtc;
            }

            return currentAccomodationDate;
        }

        /// <summary>
        /// Chooses the local date an accommodation belongs to: the rest start date when the rest
        /// begins after the window start or less than 11 hours before it, otherwise the window
        /// start date. Example: for a window starting Tue 08:00, a rest from Mon 22:00 gives
        /// Monday, while a rest from Mon 20:00, 12 hours earlier, gives Tuesday.
        /// </summary>
        private DateTime GetAccommodationDate(DriverActivity rest, DateTime accommodationDayStartTimeInUtc)
        {
            if(rest == null)
            {
                return accommodationDayStartTimeInUtc.ConvertToLocalTime().Date;
            }

            if(rest.StartTime > accommodationDayStartTimeInUtc || (accommodationDayStartTimeInUtc - rest.StartTime < StandardAccommodationDuration))
            {
                return rest.StartTime.ConvertToLocalTime().Date;
            }

            return accommodationDayStartTimeInUtc.ConvertToLocalTime().Date;
        }

        /// <summary>
        /// Both rest bounds are inclusive; a null rest yields false.
        /// </summary>
        private bool IsAddedAccommodationOnRest(DriverActivity activityForCountryCheck, DateTime accommodationStartDate)
        {
            if (activityForCountryCheck != null && accommodationStartDate >= activityForCountryCheck.StartTime && accommodationStartDate <= activityForCountryCheck.EndTime)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A window ends one day after it starts, one hour later when that lands on an invalid
        /// local time, and never after finishDate.
        /// </summary>
        private DateTime GetDayEndDate(DateTime dayStartDate, DateTime finishDate)
        {
            var accommodationDayEnd = dayStartDate.AddDays(1);

            if (accommodationDayEnd.IsInvalidTime())
            {
                accommodationDayEnd = accommodationDayEnd.AddHours(1);
            }

            if (accommodationDayEnd > finishDate)
            {
                accommodationDayEnd = finishDate;
            }

            return accommodationDayEnd;
        }

        /// <summary>
        /// An invalid local time moves one hour forward; other times are returned unchanged, as in
        /// ProcessInvalidUniversalTime.
        /// </summary>
        private DateTime ProcessInvalidLocalDate(DateTime localDate)
        {
            if (localDate.IsInvalidTime())
            {
                return localDate.AddHours(1);
            }
            return localDate;
        }

        /// <summary>
        /// Returns the local time at which a rest's country is looked up, trying these cases in
        /// order. No rest gives the window end. A previous accommodation start plus one day is used
        /// if it lies before the rest end and inside the window. A rest covering the whole window
        /// gives nine hours before the window end, or the window end if that falls before the
        /// window start. A rest begun at or before the trip start gives trip start plus 2:30,
        /// capped at the rest end. A rest shorter than 2:30 gives its start plus 5 minutes.
        /// Otherwise it is rest start plus 2:30, so a rest from 19:00 to 07:00 is checked at 21:30.
        /// </summary>
        private DateTime GetCountryCheckDateFromRest(DriverActivity rest, DateTime accommodationDayStartTime, DateTime accommodationDayEndTime, DateTime tripStartTime, DateTime? previousAccommodationStartTime = null)
        {
            if (rest == null)
            {
                return ProcessInvalidUniversalTime(accommodationDayEndTime);
            }

            var rezerveTime = new TimeSpan(2, 30, 0);

            var startTime = rest.StartTime.ConvertToLocalTime();
            var endTime = rest.EndTime.ConvertToLocalTime();

            if (previousAccommodationStartTime != null)
            {
                if (previousAccommodationStartTime.Value.AddDays(1) < endTime &&
                    previousAccommodationStartTime.Value.AddDays(1) >= accommodationDayStartTime &&
                    previousAccommodationStartTime.Value.AddDays(1) < accommodationDayEndTime)
                {
                    return ProcessInvalidUniversalTime(previousAccommodationStartTime.Value.AddDays(1));
                }
            }

            if (startTime <= accommodationDayStartTime && endTime >= accommodationDayEndTime)
            {
                var checkTime = accommodationDayEndTime - new TimeSpan(9, 0, 0);
                if (checkTime < accommodationDayStartTime)
                {
                    return ProcessInvalidUniversalTime(accommodationDayEndTime);
                }
                else
                {
                    return ProcessInvalidUniversalTime(checkTime);
                }
            }

            if(startTime <= tripStartTime)
            {
                var checkDate = tripStartTime + rezerveTime;
                if(checkDate > endTime)
                {
                    return ProcessInvalidUniversalTime(endTime);
                }
                return ProcessInvalidUniversalTime(checkDate);
            }

            if (startTime + rezerveTime > endTime)
            {
                return ProcessInvalidUniversalTime(startTime.AddMinutes(5));
            }

            return ProcessInvalidUniversalTime(startTime + rezerveTime);
        }

        private DateTime ProcessInvalidUniversalTime(DateTime dateInLocalToProcess)
        {
            if (dateInLocalToProcess.IsInvalidTime())
            {
                return dateInLocalToProcess.AddHours(1);
            }

            return dateInLocalToProcess;
        }

        /// <summary>
        /// Tells whether the window starting at the given local time may produce accommodations;
        /// the tests run in order and the first failing one returns false. Example: a window
        /// starting 08:00 with finish at 01:30 the next day leaves 17:30, under 24 hours with
        /// finish hour 1, so it fails; a window starting 20:00 leaves 5:30 and fails the 8:45 test
        /// first.
        /// </summary>
        private bool CanCheckAccomodationForDay(DateTime accommodationDayStartTime, DateTime finishDate, bool isFirstDay)
        {
            //On trip start day always should have accomodations counted even if trip was shorther than 24h. 
            //Same logic is applied to polish limit to not oversize polish accomodation limit by guessing accomodation
            if (isFirstDay && _generationMode == GenerateTripAccommodations.OnlyForValidRests)
            {
                return true;
            }

            // A window starting on the finish date is never checked, apart from the first-day
            // exception.
            if(accommodationDayStartTime.Date >= finishDate.Date)
            {
                return false;
            }

            //Skip accomodation generation if trip lasted shorter than 8:45
            if(finishDate - accommodationDayStartTime < new TimeSpan(8, 45, 0))
            {
                return false;
            }

            // A last window under 24 hours is dropped when the trip finishes before 02:00.
            if (finishDate - accommodationDayStartTime < new TimeSpan(24, 0, 0))
            {
                if (finishDate.Hour < 2)
                {
                    return false;
                }
            }

            // checking if last day with rest will have all rest lower that we could calculate polish daily rest
            if (finishDate - accommodationDayStartTime <= new TimeSpan(12, 0, 0) && _allRestInPeriod.SortedListGetEventsBetweenCovering(ProcessInvalidLocalDate(accommodationDayStartTime).ConvertToUniversalTime(), finishDate.ConvertToUniversalTime()).All(x => x.Duration < _minimalRestForAccommodation))
            {
                // All is true on an empty set, so a final window of 12 hours or less with no rest
                // at all is refused as well.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the rest list. Activities are merged with no-data and rest treated as one type,
        /// and only rest or no-data periods that end before finishDate in UTC or start more than
        /// six hours before it are kept. Example: with finish at 18:00, a rest from 13:00 to 20:00
        /// is dropped and one from 11:00 to 20:00 is kept. Each kept period is split around
        /// exclusions, working on its Clone result.
        /// </summary>
        private List<DriverActivity> GetAllRestInPeriod(List<DriverActivity> activities, DateTime finishDate, List<Exclusion> exclusions)
        {
            var groupedActivities = activities
                .MergeSameTypes(DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSameTypes).Where(x =>
                    (x.Type == DriverActivity.ActivityTypes.Rest || x.Type == DriverActivity.ActivityTypes.NoData) &&
                    ((x.EndTime < finishDate ||
                      (x.StartTime + new TimeSpan(6, 0, 0)) < finishDate))).OrderBy(x => x.StartTime).ToList();

            var result = new List<DriverActivity>();
            foreach (var driverActivity in groupedActivities)
            {
                var restWithoutExclusionsTime = GetRestWithoutExclusions((DriverActivity)driverActivity.Clone(), exclusions);
                if (restWithoutExclusionsTime.Any())
                {
                    result.AddRange(restWithoutExclusionsTime);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the parts of a rest lying outside exclusions; with no exclusions the rest itself
        /// comes back in a one-item list. Exclusions are walked in the given order, which
        /// GetExclusions produces by start time. Example: a rest from 20:00 to 08:00 with an
        /// exclusion from 23:00 to 01:00 gives 20:00 to 23:00 and 01:00 to 08:00; an exclusion from
        /// 19:00 to 09:00 returns the parts collected so far, possibly none.
        /// </summary>
        private List<DriverActivity> GetRestWithoutExclusions(DriverActivity driverActivity, List<Exclusion> exclusions)
        {
            if (exclusions == null || !exclusions.Any())
            {
                return new List<DriverActivity> {driverActivity};
            }

            var result = new List<DriverActivity>();
            foreach (var exclusion in exclusions)
            {
                // Exclusions not overlapping the rest are skipped; touching bounds do not count as
                // overlap.
                if (exclusion.StartTime >= driverActivity.EndTime || exclusion.EndTime <= driverActivity.StartTime)
                {
                    continue;
                }

                //not enough rest that there could be added accommodation
                if (exclusion.StartTime <= driverActivity.StartTime && driverActivity.EndTime <= exclusion.EndTime)
                {
                    return result;
                }

                //exclusion contains rest end -> setting rest end as exclusion start
                if (exclusion.StartTime > driverActivity.StartTime && driverActivity.EndTime <= exclusion.EndTime)
                {
                    driverActivity.EndTime = exclusion.StartTime;
                    result.Add(driverActivity);
                    return result;
                }

                //exclusion contains rest start -> setting rest start as exclusion end, checking if rest has excluded part in middle
                if (exclusion.StartTime <= driverActivity.StartTime && driverActivity.EndTime > exclusion.EndTime)
                {
                    // After the start is moved, the middle-split test below cannot match the same
                    // exclusion, since its start is no longer after the rest start.
                    driverActivity.StartTime = exclusion.EndTime;
                }

                //exclusion in the middle of rest
                if (exclusion.StartTime > driverActivity.StartTime && exclusion.EndTime < driverActivity.EndTime)
                {
                    // The part before the exclusion is cloned off and the rest continues after the
                    // exclusion, so later exclusions apply only to that remaining part.
                    var firstHalf = (DriverActivity)driverActivity.Clone();
                    firstHalf.EndTime = exclusion.StartTime;
                    result.Add(firstHalf);

                    driverActivity.StartTime = exclusion.EndTime;
                }
            }

            // The remaining part is added after all exclusions, so pieces come out in time order
            // when exclusions are ordered by start.
            result.Add(driverActivity);
            return result;
        }

        /// <summary>
        /// Picks the rest that decides a window. Rests under three hours are ignored. With the
        /// homeland night-rest setting on, rests whose homeland accommodation would fail
        /// IsValidPolishAccommodation are also ignored, their country and date found the same way
        /// as in the main loop. A rest that crosses local midnight, lasts between 8:45 and 24 hours
        /// and overlaps this window at least as much as the next one is returned at once, in
        /// OnlyForValidRests only if it reaches the minimal rest. Otherwise the rest with the
        /// largest overlap wins, the earliest on ties.
        /// </summary>
        private DriverActivity GetActivityForCountryCheck(DateTime accommodationDayStartTimeInUtc, DateTime accommodationDayEndTimeInUtc, DateTime startDate, List<CountryChange> countryChanges)
        {
            DriverActivity activityForCountryCheck = null;
            var activityDurationInCurrentDay = TimeSpan.Zero;

            var restInPeriod = _allRestInPeriod.SortedListGetEventsBetweenCovering(accommodationDayStartTimeInUtc, accommodationDayEndTimeInUtc);

            
            foreach (var activity in restInPeriod)
            {
                if (activity.Duration < MinimalAccommodationDuration)
                {
                    continue;
                }

                if (_addAccommodationOnlyForValidPolishRestConfiguration)
                {
                    var checkDate = GetCountryCheckDateFromRest(activity, accommodationDayStartTimeInUtc.ConvertToLocalTime(),
                        accommodationDayEndTimeInUtc.ConvertToLocalTime(), startDate);
                    var accomodationCountry = FindCountryForDate(checkDate, countryChanges);

                    var accommodationDate = GetAccommodationDate(activity, accommodationDayStartTimeInUtc);

                    if (accomodationCountry?.Homeland == true)
                    {
                        checkDate = ProcessCheckDateForHomeland(checkDate, accommodationDate,
                            accommodationDayEndTimeInUtc.ConvertToLocalTime(), activity, countryChanges);
                        accomodationCountry = FindCountryForDate(checkDate, countryChanges);
                    }

                    // isSecondAccommodationOnRest is false here, so the previous night always
                    // counts in this check.
                    if (!IsValidPolishAccommodation(activity, accomodationCountry, accommodationDate, false, accommodationDayStartTimeInUtc.ConvertToLocalTime()))
                    {
                        continue;
                    }
                }

                // Overlaps are measured with the six-hour tolerance of
                // GetRestDurationInPeriodWithTolerance.
                var activityDurationInnerPeriodWithTolerance = GetRestDurationInPeriodWithTolerance(activity, accommodationDayStartTimeInUtc, accommodationDayEndTimeInUtc);

                var tomorrowActivityDurationInnerPeriodWithTolerance = GetRestDurationInPeriodWithTolerance(activity, accommodationDayStartTimeInUtc.AddDays(1), accommodationDayEndTimeInUtc.AddDays(1));

                // Local start and end days of month differ, and since the rest is under 24 hours
                // this means it crosses exactly one local midnight.
                if (activity.StartTime.ConvertToLocalTime().Day != activity.EndTime.ConvertToLocalTime().Day &&
                    activity.Duration < new TimeSpan(24, 0, 0) &&
                    activity.Duration > new TimeSpan(8, 45, 0) &&
                    activityDurationInnerPeriodWithTolerance >= tomorrowActivityDurationInnerPeriodWithTolerance)
                {
                    if (_generationMode != GenerateTripAccommodations.OnlyForValidRests ||
                        activity.Duration >= _minimalRestForAccommodation)
                    {
                        return activity;
                    }
                }

                if (activityDurationInnerPeriodWithTolerance > activityDurationInCurrentDay)
                {
                    activityDurationInCurrentDay = activityDurationInnerPeriodWithTolerance;
                    activityForCountryCheck = activity;
                }
            }

            return activityForCountryCheck;
        }

        /// <summary>
        /// Plain overlap of the rest with the period; it is negative when they do not overlap and
        /// zero for a null rest.
        /// </summary>
        private TimeSpan GetRestDurationInPeriod(DriverActivity rest, DateTime periodStartInUtc, DateTime periodEndInUtc)
        {
            if (rest == null)
            {
                return TimeSpan.Zero;
            }

            var startTime = rest.StartTime > periodStartInUtc ? rest.StartTime : periodStartInUtc;
            var endTime = rest.EndTime < periodEndInUtc ? rest.EndTime : periodEndInUtc;
            return (endTime - startTime);
        }

        /// <summary>
        /// Works like GetRestDurationInPeriod, except that a rest which began up to six hours
        /// before the period counts from its real start. Example: for a period from 08:00, a rest
        /// from 03:00 to 12:00 counts 9 hours, yet a rest from 01:00 to 12:00 counts 4 hours,
        /// because it began more than six hours earlier and is clipped to 08:00.
        /// </summary>
        private TimeSpan GetRestDurationInPeriodWithTolerance(DriverActivity rest, DateTime periodStartInUtc, DateTime periodEndInUtc)
        {
            if (rest == null)
            {
                return TimeSpan.Zero;
            }

            var startTime = rest.StartTime + new TimeSpan(6, 0, 0) < periodStartInUtc ? periodStartInUtc : rest.StartTime;
            var endTime = rest.EndTime < periodEndInUtc ? rest.EndTime : periodEndInUtc;
            return (endTime - startTime);
        }

        /// <summary>
        /// Returns the first rest in the window that qualifies as a ferry or train rest, or null;
        /// with _addAccommodationForFerryTrain set it returns null at once, so no window is skipped
        /// for that reason.
        /// </summary>
        private DriverActivity ShouldSkipAccomodationForDay(DateTime accommodationDayStartTimeInUtc, DateTime accommodationDayEndTimeInUtc)
        {
            if (_addAccommodationForFerryTrain)
            {
                return null;
            }

            var restInPeriod = _allRestInPeriod.SortedListGetEventsBetweenCovering(accommodationDayStartTimeInUtc, accommodationDayEndTimeInUtc);

            foreach (var activity in restInPeriod)
            {
                if (IsValidFerryTrainRestForDay(activity, accommodationDayStartTimeInUtc))
                {
                    return activity;
                }
            }

            return null;
        }

        /// <summary>
        /// Decides whether the chosen rest may carry an accommodation. Null rests and rests under
        /// three hours fail; in True mode every other rest passes; in the other modes the rest must
        /// also reach _minimalRestForAccommodation. Example: with a six-hour minimum, a five-hour
        /// rest fails in OnlyForPolishRests but passes in True mode.
        /// </summary>
        private bool IsRestValidForAccommodation(DriverActivity rest, DateTime periodStartInUtc, DateTime periodEndInUtc)
        {
            if (rest == null)
            {
                return false;
            }

            if (rest.Duration < MinimalAccommodationDuration)
            {
                return false;
            }

            // skip creation weekly regular rest if clear path setting is enabled
            if (_generationMode == GenerateTripAccommodations.OnlyForValidRests ||
                _generationMode == GenerateTripAccommodations.True)
            {
                // an unfinished rest always lasts above 45 hours, so only a finished regular weekly rest is skipped
                if (_skipRegularRestForAccommodations &&
                    rest.Duration >= WeeklyRegularRestActivity.WeeklyRegularRestTime &&
                    rest.EndTime < DateTime.MaxValue)
                {
                    return false;
                }
            }

            if (_generationMode == GenerateTripAccommodations.True)
            {
                return true;
            }

            if (_generationMode == GenerateTripAccommodations.OnlyForValidRests &&
                _skipRegularRestForAccommodations &&
                rest.Duration >= WeeklyRegularRestActivity.WeeklyRegularRestTime &&
                rest.EndTime < DateTime.MaxValue
            )
            {
                return false;
            }

            return rest.Duration >= _minimalRestForAccommodation;
        }

        /// <summary>
        /// A ferry or train rest skips a window only when it lasts over four hours. For a window
        /// starting after the rest began, it must also last at least 9 hours times the whole days
        /// elapsed plus two. Example: 30 hours elapsed is one whole day, so 27 hours are required;
        /// a 25-hour crossing fails and a 40-hour one qualifies.
        /// </summary>
        private bool IsValidFerryTrainRestForDay(DriverActivity rest, DateTime accomodationDayStratTimeUtc)
        {
            if (!rest.FerryTrainCrossing)
            {
                return false;
            }

            if (rest.Duration <= new TimeSpan(4, 0, 0))
            {
                return false;
            }

            if (accomodationDayStratTimeUtc > rest.StartTime)
            {
                if (TimeSpan.FromHours((((accomodationDayStratTimeUtc - rest.StartTime).Days) + 2) * 9) > rest.Duration)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Latest change into a non-homeland country whose local time is at or before dateTo, or
        /// null; at equal times the Delegation source is preferred, since it sorts before Card.
        /// </summary>
        private DateTime? GetDateForNotHomelandCountryChangeBeforeDate(DateTime dateFrom, DateTime dateTo,
            List<CountryChange> countryChanges)
        {
            var nonHomelandChangeCandidate = countryChanges
                .Where(x => x.DestinationCountry != null &&
                            x.DestinationCountry.Homeland == false &&
                            x.ChangeTime.ConvertToLocalTime() <= dateTo)
                .OrderByDescending(x => x.ChangeTime)
                .ThenBy(x => x.Source)
                .FirstOrDefault();

            return nonHomelandChangeCandidate?.ChangeTime.ConvertToLocalTime();
        }

        /// <summary>
        /// The change in force at the local time is the latest one at or before it, with Delegation
        /// preferred over Card at equal times; with no earlier change the homeland is assumed. A
        /// change with a null destination yields null, which AddAccomodation rejects.
        /// </summary>
        private Country FindCountryForDate(DateTime date, List<CountryChange> countryChanges)
        {
            var beforeRestEndCountryChange = countryChanges
                .Where(x => x.ChangeTime.ConvertToLocalTime() <= date)
                .OrderByDescending(x => x.ChangeTime)
                .ThenBy(x => x.Source)
                .FirstOrDefault();

            if (beforeRestEndCountryChange == null)
            {
                return _countriesDictionary.Homeland;
            }

            return beforeRestEndCountryChange.DestinationCountry;
        }

        /// <summary>
        /// Final filter before a record is stored. A null country adds nothing, OnlyForPolishRests
        /// keeps only the homeland, and the destination override may replace the country. Then the
        /// night-rest rule and the driver's contract active on that date are checked.
        /// </summary>
        private void AddAccomodation(DateTime currentAccomodationDate, DriverActivity rest, DateTime calculateDate, Country country, DateTime accomodationStartDate, bool isSecondAccommodationOnRest, DateTime dayStartTime)
        {
            if (country == null)
            {
                return;
            }

            if (_generationMode == GenerateTripAccommodations.OnlyForPolishRests &&
                country.Homeland == false)
            {
                return;
            }

            /*
                Destination country occurs sometimes in logistics when for some reason user stopped spot in other country. Lets say driver arrived to germany at 22.00.
                After 1 hour of driving country is poland again. In such situation we are overriding the country to germany if setting is switched
                from polish limit to accommodations.
             */
            if (_countrySourceConfiguration == CountrySource.DestinationCountry ||
                (_countrySourceConfiguration == CountrySource.DestinationCountryWithoutPoland && !country.Homeland))
            {
                // Because the override happens before IsValidPolishAccommodation, a homeland day
                // replaced by a foreign destination no longer has to meet the night-rest rule.
                if (_tripDestinationCountry != null && _tripDestinationCountry.Id != 0)
                {
                    country = _tripDestinationCountry;
                }
            }


            var accommodationDayStart = currentAccomodationDate.Date;

            if (IsValidPolishAccommodation(rest, country, accommodationDayStart, isSecondAccommodationOnRest, dayStartTime))
            {
                // A contract whose SkipAccommodationGeneration is true suppresses the record;
                // having no active contract does not.
                if (_contractReader.FindActiveContract(accommodationDayStart)?.SkipAccommodationGeneration != true)
                {
                    var tripAccommodation = new TripAccommodation
                    {
                        IsNotifying = false,
                        Date = accommodationDayStart,
                        AccommodationStartDate = accomodationStartDate,
                        RateDate = calculateDate,
                        Country = country,
                        IsOnRegularRest = rest.Duration >= WeeklyRegularRestActivity.WeeklyRegularRestTime,
                    };

                    // IsNotifying ends up true for every generated record, unlike the single-date
                    // builder, which leaves it false.
                    tripAccommodation.IsNotifying = true;
                    _generatedAccomodations.Add(tripAccommodation);
                }
            }
        }

        /// <summary>
        ///   Method checks if rest part in night hours is greater or equal 6 hours
        /// </summary>
        /// <param name="accommodationDate"> the date we want to check accommodation for</param>
        private bool IsValidPolishAccommodation(DriverActivity rest, Country accommodationCountry, DateTime accommodationDate, bool isSecondAccommodationOnRest, DateTime dayStartTime
        )
        {
            // Foreign or unknown countries pass without any night check, and so does every country
            // when the setting is off.
            if (accommodationCountry == null || !accommodationCountry.Homeland)
            {
                return true;
            }

            if (!_addAccommodationOnlyForValidPolishRestConfiguration)
            {
                return true;
            }

            if (rest == null)
            {
                return false;
            }

            var restDurationAfterMidnight = TimeSpan.Zero;

            var trimmedRestStartTime = rest.StartTime.ConvertToLocalTime();
            var trimmedRestEndTime = rest.EndTime.ConvertToLocalTime();

            // The rest is trimmed to the trip bounds and to the window start before night hours
            // are measured.
            if (trimmedRestStartTime < _tripStartTimeInLocal)
            {
                trimmedRestStartTime = _tripStartTimeInLocal;
            }

            if (trimmedRestStartTime < dayStartTime)
            {
                trimmedRestStartTime = dayStartTime;
            }

            if (trimmedRestEndTime > _tripEndTimeInLocal)
            {
                trimmedRestEndTime = _tripEndTimeInLocal;
            }

            // adding night time of previous day unless it belongs to the previous accommodation on the same rest
            if (!isSecondAccommodationOnRest || !_generatedAccomodations.Any() || _generatedAccomodations.Last().Date.AddDays(1) != accommodationDate)
            {
                // The previous night, from 21:00 the day before to 07:00 on the accommodation
                // date, is skipped only for a second accommodation on a rest whose last record is
                // dated exactly one day earlier. Example: a rest from Mon 22:00 to Tue 05:00 dated
                // Monday counts nothing from the Sunday night and 7 hours from the Monday night,
                // so it passes.
                restDurationAfterMidnight += CalculateRestTimeInNightHours(accommodationDate.AddDays(-1), trimmedRestStartTime, trimmedRestEndTime);
            }

            // adding night time of accommodation day
            restDurationAfterMidnight += CalculateRestTimeInNightHours(accommodationDate, trimmedRestStartTime, trimmedRestEndTime);

            return restDurationAfterMidnight >= new TimeSpan(6, 0, 0);
        }

        /// <summary>
        /// Overlap of the trimmed rest with the night window from 21:00 on dayDate to 07:00 the
        /// next day; it is zero when the rest lies wholly before or after it. Example: a rest from
        /// 23:30 to 09:00 gives 7:30.
        /// </summary>
        private TimeSpan CalculateRestTimeInNightHours(DateTime dayDate, DateTime trimmedRestStartTime,
            DateTime trimmedRestEndTime)
        {
            var nightStartTime = new DateTime(dayDate.Year, dayDate.Month, dayDate.Day, 21, 0, 0);
            var nightEndTime = new DateTime(dayDate.AddDays(1).Year, dayDate.AddDays(1).Month, dayDate.AddDays(1).Day, 7, 0, 0);

            if (trimmedRestStartTime < nightStartTime && trimmedRestEndTime < nightStartTime || trimmedRestStartTime > nightEndTime && trimmedRestEndTime > nightEndTime)
            {
                return TimeSpan.Zero;
            }

            if (trimmedRestStartTime < nightStartTime)
            {
                trimmedRestStartTime = nightStartTime;
            }

            if (trimmedRestEndTime > nightEndTime)
            {
                trimmedRestEndTime = nightEndTime;
            }

            if(trimmedRestEndTime <= trimmedRestStartTime)
            {
                return TimeSpan.Zero;
            }

            return trimmedRestEndTime - trimmedRestStartTime;
        }

        private List<CountryChange> GetCountryChanges(IList<TripItem> tripItems, DateTime startDate, DateTime finishDate, List<DriverActivity> activitiesForPeriod)
        {
            if (_countrySourceConfiguration == CountrySource.Delegation)
            {
                return GetCountryChangesFromTripItems(tripItems, startDate, finishDate);
            }

            if (_countrySourceConfiguration == CountrySource.Card)
            {
                return GetCountryChangesFromCard(startDate, finishDate, activitiesForPeriod);
            }

            // For the merged source, changes before startDate are dropped and the combined list is
            // sorted by time; the lookups that use it sort again themselves.
            var changesFromTripItems = GetCountryChangesFromTripItems(tripItems, startDate, finishDate);

            changesFromTripItems.AddRange(GetCountryChangesFromCard(startDate, finishDate, activitiesForPeriod));

            return changesFromTripItems.Where(x => x.ChangeTime >= startDate).OrderBy(x => x.ChangeTime).ToList();
        }

        private List<CountryChange> GetCountryChangesFromTripItems(IList<TripItem> tripItems, DateTime starthDate, DateTime finishDate)
        {
            // finishDate is passed to the finder, and changes before the start are dropped.
            var tripCountryChangesFinder = new TripCountryChangesFinder(_unitOfWorkFactory, _modelCreator);
            return tripCountryChangesFinder.FindAllCountryChangesFromTripItems(tripItems, finishDate).Where(x => x.ChangeTime >= starthDate).Select(x => new CountryChange {ChangeTime = x.ChangeTime, DestinationCountry = x.Country, Source = CountryChange.ChangeSource.Delegation}).ToList();
        }

        private List<CountryChange> GetCountryChangesFromCard(DateTime startDate, DateTime finishDate, List<DriverActivity> activitiesForPeriod)
        {
            // Countries with a NationId from 1 to 254 form the lookup; ToDictionary throws if two
            // such countries share a NationId.
            var countriesWithSignificantNationCode = _countriesDictionary.Values.Where(x => x.NationId < 255 && x.NationId > 0).ToDictionary(x => x.NationId);

            // Card places whose corrected nation code is not in that lookup are dropped; each kept
            // place becomes a change at its start time.
            return GetDriverPlaces(startDate, finishDate, activitiesForPeriod).Where(place =>
                countriesWithSignificantNationCode.ContainsKey(CorrectPlaceErrors(place.NationCode))).Select(place =>
                new CountryChange
                {
                    ChangeTime = place.StartTime,
                    DestinationCountry = countriesWithSignificantNationCode[CorrectPlaceErrors(place.NationCode)],
                    Source = CountryChange.ChangeSource.Card
                }).ToList();
        }

        /// <summary>
        /// The Faroe Islands code is mapped to the France code; every other code passes through
        /// unchanged.
        /// </summary>
        private int CorrectPlaceErrors(int countryCodeToCorrect)
        {
            if (countryCodeToCorrect == NationalityCodesConverter.FaroeIslandsCountryCode)
            {
                return NationalityCodesConverter.FranceCountryCode;
            }

            return countryCodeToCorrect;
        }

        private ICollection<DriverPlace> GetDriverPlaces(DateTime starthDate, DateTime finishDate, List<DriverActivity> activitiesForPeriod)
        {
            return _driverPlacesLoader.LoadDriverPlaces(_driver, starthDate, finishDate, activitiesForPeriod, true);
        }

        /// <summary>
        /// Pairs exclusion start and end events in date order into UTC intervals. A second start
        /// before an end replaces the pending one, an end without a pending start is ignored, and a
        /// start left open runs to the trip end. Example: start 10:00, start 12:00 and end 15:00
        /// give one exclusion from 12:00 to 15:00.
        /// </summary>
        private List<Exclusion> GetExclusions(DateTime tripEndTime, Trip trip)
        {
            var result = new List<Exclusion>();

            var startEvents = trip.TripItems.Where(x =>
                    (x.TripEvent == TripEventEnum.TripExclusionStart || x.TripEvent == TripEventEnum.TripExclusionEnd) &&
                    x.EventDate.HasValue)
                .OrderBy(x => x.EventDate);

            TripItem activeEvent = null;
            foreach (var tripItem in startEvents)
            {
                if (tripItem.EventDate == null)
                {
                    continue;
                }

                if (tripItem.TripEvent == TripEventEnum.TripExclusionStart)
                {
                    activeEvent = tripItem;
                }
                else if (activeEvent != null && tripItem.TripEvent == TripEventEnum.TripExclusionEnd)
                {
                    result.Add(new Exclusion
                        {StartTime = activeEvent.EventDate.Value, EndTime = tripItem.EventDate.Value});
                    activeEvent = null;
                }
            }

            if (activeEvent != null)
            {
                result.Add(new Exclusion {StartTime = activeEvent.EventDate.Value, EndTime = tripEndTime});
            }

            return result;
        }

        /// <summary>
        /// Total time the exclusions cover inside the day; each is clipped to the day and added
        /// separately, and null exclusions give zero.
        /// </summary>
        private TimeSpan CalculateExclusionTimeInDay(DateTime dayStartTime, DateTime dayEndTime, List<Exclusion> exclusions)
        {
            var result = TimeSpan.Zero;
            if (exclusions == null)
            {
                return result;
            }

            foreach (var exclusion in exclusions)
            {
                if (exclusion.StartTime >= dayEndTime || exclusion.EndTime <= dayStartTime)
                {
                    continue;
                }

                var startExclusionTime = exclusion.StartTime;
                if (startExclusionTime < dayStartTime)
                {
                    startExclusionTime = dayStartTime;
                }

                var endExclusionTime = exclusion.EndTime;
                if (endExclusionTime > dayEndTime)
                {
                    endExclusionTime = dayEndTime;
                }

                result += (endExclusionTime - startExclusionTime);
            }

            return result;
        }

        /// <summary>
        /// A country taking effect at ChangeTime; Source breaks ties between changes at the same
        /// instant.
        /// </summary>
        public class CountryChange
        {
            public Country DestinationCountry { get; set; }

            public DateTime ChangeTime { get; set; }

            public enum ChangeSource
            {
                Delegation,
                Card
            }
            public ChangeSource Source { get; set; }
        }

        /// <summary>
        /// Excluded interval in UTC; its bounds are compared directly with UTC activity times.
        /// </summary>
        public class Exclusion
        {
            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
        }
    }
}
