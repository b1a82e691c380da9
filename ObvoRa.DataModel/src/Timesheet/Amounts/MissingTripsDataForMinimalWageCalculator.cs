/*
 * Builds, per foreign country, generated trip parts and trip accommodations from the
 * foreign-country work-time visits of one timesheet part. Init fills two dictionaries keyed by
 * country, and the two getters read them; before Init runs, or for a country without data, the
 * getters return empty lists. Trip parts come from one generator per work-time item, bounded by
 * the timesheet month in UTC. Manual visits become trip items that are split into segments, each
 * ending at a null-destination item. Accommodations are generated per segment, assigned to the
 * visit whose time window contains their start, and given an allowance before they are stored.
 */
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Timesheet.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Trips.TripParts;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class MissingTripsDataForMinimalWageCalculator
    {
        private readonly ITripAllowanceLoader _allowanceLoader;
        private readonly ICurrencyTableCache _currencyTable;
        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly Driver _driver;
        private readonly Country _europe;
        private readonly Dictionary<Country, List<Trips.TripParts.TripPart>> _missingTripParts;
        private readonly Dictionary<Country, List<TripAccommodation>> _missingTripAccommodations;

        public MissingTripsDataForMinimalWageCalculator(ITripAllowanceLoader allowanceLoader, ICurrencyTableCache currencyTable,
            IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory,
            IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader, Country europe, Driver driver)
        {
            _allowanceLoader = allowanceLoader;
            _currencyTable = currencyTable;
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;
            _driver = driver;
            _europe = europe;
            _missingTripParts = new Dictionary<Country, List<Trips.TripParts.TripPart>>();
            _missingTripAccommodations = new Dictionary<Country, List<TripAccommodation>>();
        }

        public void Init(TimesheetPartModel timesheetPart)
        {
            var foreignCountryWorkTimeEvent = timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>();

            // Visits from all items are flattened and sorted by enter date. This order drives the
            // trip item building and the country lookup for accommodations, where the first
            // matching visit wins.
            var countryVisits = foreignCountryWorkTimeEvent
                .ForeignCountryWorkTimeItems
                .SelectMany(x => x.CountryVisits)
                .OrderBy(x => x.EnterDate)
                .ToList();

            foreach (var ev in foreignCountryWorkTimeEvent.ForeignCountryWorkTimeItems)
            {
                // A new generator is made for each item, with the window running from the month's
                // first day to its last day with hours, both converted to UTC.
                var tripPartGenerator = new TripPartForMinimalWageGenerator(_allowanceLoader, _modelCreator,
                    timesheetPart.MonthFirstDay.ConvertToUniversalTime(), timesheetPart.MonthFirstDay.ToMonthLastDayWithHours().ConvertToUniversalTime(),
                    _europe, _driver);

                // The indexer assigns rather than appends, so if two items share a Country, the
                // later item's trip parts replace the earlier ones.
                _missingTripParts[ev.Country] = tripPartGenerator.GenerateTripParts(ev.CountryVisits).ToList();
            }

            var tripItemsPerCountry = GetTripItemsForCountryChanges(countryVisits);

            var tripAccommodations = new List<TripAccommodation>();

            // A segment made only of null-destination items has nothing to accommodate and is
            // skipped.
            foreach (var tripItems in tripItemsPerCountry.Where(x => x.Any(y => y.DestinationCountry != null)))
            {
                // A fresh generator with fixed options is made for each segment, so no generator
                // state carries over between segments.
                var accommodationGenerator = new Trips.TripAccommodationsGenerator(_modelCreator,
                    _unitOfWorkFactory, _activitiesLoader, _driverPlacesLoader, _driver,
                    TripAccomodationCountrySourceConfiguration.CountrySource.Delegation, false,
                    GenerateTripAccommodationsConfiguration.GenerateTripAccommodations.True, TimeSpan.Zero, false, false);

                // The range runs from the first to the last item's EventDate, converted to local
                // time. Every item built below has EventDate set from a visit date, so Value is
                // present.
                tripAccommodations.AddRange(accommodationGenerator.GenerateAccommodations(
                    tripItems.First().EventDate.Value.ConvertToLocalTime(),
                    tripItems.Last().EventDate.Value.ConvertToLocalTime(),
                    tripItems, timesheetPart.MonthFirstDay, null).ToList());
            }

            foreach (var accommodation in tripAccommodations)
            {
                var country = GetCountryForAccommodation(accommodation, countryVisits);

                // An accommodation is dropped when no visit window covers its start or when the
                // generator left its Country empty.
                if (country == null || accommodation.Country == null) continue;

                if (!_missingTripAccommodations.ContainsKey(country))
                {
                    _missingTripAccommodations[country] = new List<TripAccommodation>();
                }

                // The allowance is computed before storing, so getters hand out accommodations
                // that already carry amounts.
                accommodation.SetAccommodationAllowance(_allowanceLoader, _currencyTable);
                _missingTripAccommodations[country].Add(accommodation);
            }
        }

        public List<Trips.TripParts.TripPart> GetTripPartsForCountry(Country country)
        {
            if (_missingTripParts == null || !_missingTripParts.ContainsKey(country)) return new List<Trips.TripParts.TripPart>();

            // ToList returns a new list, so callers cannot add or remove stored entries; the
            // TripPart objects themselves are shared.
            return _missingTripParts[country].ToList();
        }

        public List<TripAccommodation> GetTripAccommodationsForCountry(Country country)
        {
            if (_missingTripAccommodations == null || !_missingTripAccommodations.ContainsKey(country))
            {
                return new List<TripAccommodation>();
            }

            // A new list is returned here as well; the accommodation objects remain the stored
            // ones.
            return _missingTripAccommodations[country].ToList();
        }

        private Country GetCountryForAccommodation(TripAccommodation accommodation, List<ForeignCountryWorkTimeTimesheetEvent.CountryVisit> countryVisits)
        {
            foreach (var countryVisit in countryVisits)
            {
                // Both bounds are inclusive. If one visit leaves at the same moment the next
                // enters, a start at that moment goes to the earlier visit in sorted order.
                if (accommodation.AccommodationStartDate >= countryVisit.EnterDate && accommodation.AccommodationStartDate <= countryVisit.LeaveDate)
                {
                    return countryVisit.Country;
                }
            }

            return null;
        }

        private List<List<TripItem>> GetTripItemsForCountryChanges(List<ForeignCountryWorkTimeTimesheetEvent.CountryVisit> countryVisits)
        {
            if (countryVisits == null || !countryVisits.Any()) return new List<List<TripItem>>();

            // When the configured source is the destination country, a manual visit's
            // TargetCountry is used where it is set; otherwise the visit's own Country is used.
            var isDestinationCountry = _modelCreator.Create<TripAccomodationCountrySourceConfiguration, ConfigurationName>()
                .Value == TripAccomodationCountrySourceConfiguration.CountrySource.DestinationCountry;

            var tripItems = new List<TripItem>();
            // Enter dates come from visits of every source, not only manual ones, so a non-manual
            // visit starting at a leave date also suppresses the closing item.
            var enterDates = new HashSet<DateTime>(countryVisits.Select(x => x.EnterDate));

            // Only manually entered visits produce trip items.
            foreach (var countryVisit in countryVisits.Where(x => x.Source == TripCountryChangeSource.Manual))
            {
                var country = isDestinationCountry && countryVisit.TargetCountry != null ? countryVisit.TargetCountry : countryVisit.Country;
                tripItems.Add(new TripItem {EventDate = countryVisit.EnterDate, DestinationCountry = country, TripEvent = TripEventEnum.ChangeCountry});

                // Country changes arise from 3 different events in our system:
                // "ForeignCountryChange", "LocationCountryChange", "DriverCountryChange". 
                // If ForeignCountryChange occured, then we have 2 events at the same day and time: first to change the trip to the new country, the second to continue trip in the origin country. 
                // If we group both events as the same country in the Summary, they collaplse to 1 row and we lose 1st event - because the rows keys are the same: CountryItem-date.
                // To simulate 2 rows with the same date, we need to add 2 events with the same EnterDate and different LeaveDate.

                if (!enterDates.Contains(countryVisit.LeaveDate))
                {
                    // A null-destination item closes a segment at the leave date only when no
                    // visit enters at that moment. For example, with visit A 08:00–12:00 and visit
                    // B entering at 12:00, no item is added at 12:00, and A and B stay in one
                    // segment.
                    tripItems.Add(new TripItem {EventDate = countryVisit.LeaveDate, DestinationCountry = null, TripEvent = TripEventEnum.ChangeCountry});
                }
            }

            var groupedTripItems = new List<List<TripItem>>();
            var groupedItem = new List<TripItem>();

            // OrderBy is stable, so items with equal EventDate keep their insertion order.
            foreach (var tripItem in tripItems.OrderBy(x => x.EventDate))
            {
                groupedItem.Add(tripItem);

                // A null destination ends the current segment. For example, A enters at 08, null
                // at 12, B enters at 14, null at 18 gives [[A, null], [B, null]].
                if (tripItem.DestinationCountry == null)
                {
                    groupedTripItems.Add(groupedItem);
                    groupedItem = new List<TripItem>();
                }
            }

            // Items after the last null destination form a final, unclosed segment.
            if (groupedItem.Any()) groupedTripItems.Add(groupedItem);

            return groupedTripItems;
        }
    }
}
