/*
 * Builds a time-ordered list of country changes for one driver over a date range. The timesheet
 * source setting decides whether the changes come from trip records, from GPS stays or from both.
 * After the mobility package cutoff, trip items are reshaped with generated TMS route data, and
 * only items inside cabotage or cross-trade route windows lose their transit flag. The public
 * range method first loads per-country minimal configurations into a shared cache. It then maps
 * each country to a configured country with the same code, sorts the list and collapses repeated
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Gps;
using ObvoRa.DataModel.Containers.Tms;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.Localization;

namespace ObvoRa.DataModel.Trips
{
    public class TripCountryChangesFinder : ITripCountryChangesFinder
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly Containers.Driver.Driver _driver;
        private readonly CountriesDictionary _countriesDictionary;
        /// <summary>
        /// Cache from a country id to the country it was mapped to. It is filled lazily by
        /// MapCountryToSimilarCountryWithMinimalConfigurtion and kept for the life of the instance.
        /// </summary>
        private readonly Dictionary<int, Country> _countryToMinimalCountry;
        /// <summary>
        /// Foreign minimal-rate configuration keyed by country id, filled by
        /// InitMinimalConfiguration. ApplyTmsData and the code-based mapping both read it, so it
        /// has to be loaded before either runs.
        /// </summary>
        private readonly Dictionary<int, MinimalCountryRateConfiguration> _countryToMinimalConfiguration;

        public TripCountryChangesFinder(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _countryToMinimalConfiguration = new Dictionary<int, MinimalCountryRateConfiguration>();
            _countryToMinimalCountry = new Dictionary<int, Country>();
            // Supplies Homeland for the closing trip entry and the name lookups used for GPS
            // records.
            _countriesDictionary = new CountriesDictionary(unitOfWorkFactory);
        }

        /// <summary>
        /// Find all country changes based on trips, gps and minimal wages configuration
        /// </summary>
        public List<TripCountryChange> FindAllCountryChangesWithMinimalConfigurationInRange(Containers.Driver.Driver driver, DateTime rangeStartDate, DateTime rangeEndTime)
        {
            // Runs first so that ApplyTmsData (reached through FindAllChangesFromTrips) and the
            // mapping loop below see the configurations.
            InitMinimalConfiguration();

            var changes = new List<TripCountryChange>();
            using (_unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                // MixMode collects from both trips and GPS, Trip and Gps collect from one of them,
                // and any other value leaves the list empty.
                var timesheetSource = _modelCreator.Create<TimesheetMinimalPeriodsConfiguration, ConfigurationName>().Value;
                if (timesheetSource == TimesheetMinimalPeriodsSource.MixMode || timesheetSource == TimesheetMinimalPeriodsSource.Trip)
                    changes.AddRange(FindAllChangesFromTrips(driver, rangeStartDate, rangeEndTime));
                if (timesheetSource == TimesheetMinimalPeriodsSource.MixMode || timesheetSource == TimesheetMinimalPeriodsSource.Gps)
                    changes.AddRange(FindAllChangesFromGps(driver, rangeStartDate, rangeEndTime));
            }

            // Map all countries to their similar counties configured in minimal period editor
            foreach (var countryChange in changes)
            {
                // Both ends of a change are remapped, so a country without its own configuration
                // reports as the configured country sharing its code.
                countryChange.Country = MapCountryToSimilarCountryWithMinimalConfigurtion(countryChange.Country);
                countryChange.TargetCountry = MapCountryToSimilarCountryWithMinimalConfigurtion(countryChange.TargetCountry);
            }

            // Sorts by time, then by Source, then puts entries with a country ahead of
            // null-country entries at the same time. For example, a trip entry for DE at 10:00 is
            // kept before a GPS leave marker at 10:00, which the distinct pass then drops.
            return GetDistinctCountryChanges(changes.OrderBy(x => x.ChangeTime)
                    .ThenBy(y => y.Source)
                    .ThenBy(z => z.Country == null)
                    .ToList());
        }

        /// <summary>
        /// Find all country changes based on trip items
        /// </summary>
        public List<TripCountryChange> FindAllCountryChangesFromTripItems(IEnumerable<TripItem> tripItems, DateTime tripEndDate)
        {
            var homeland = _countriesDictionary.Homeland;
            var countryChanges = new List<TripCountryChange>();
            foreach (var item in tripItems.OrderBy(x=>x.EventDate))
            {
                // A new entry is considered only when there is no previous entry, the previous
                // country is null, the destination country differs, or the transit flag differs.
                // Repeated events for the same country and transit state therefore collapse into
                // one entry.
                if (countryChanges.Count <= 0 || countryChanges.Last().Country == null
                    || !countryChanges.Last().Country.Equals(item.DestinationCountry)
                    || countryChanges.Last().IsTransit != item.IsTransit)
                {
                    // Only ChangeCountry and Begin events start a stay, and events without a date
                    // are skipped.
                    if (item.TripEvent == TripEventEnum.ChangeCountry || item.TripEvent == TripEventEnum.Begin)
                    {
                        if(item.EventDate.HasValue)
                            countryChanges.Add(new TripCountryChange {ChangeTime = item.EventDate.Value.Truncate(), Country = item.DestinationCountry, IsTransit = item.IsTransit, Source = TripCountryChangeSource.Trip});
                    }
                }
            }

            // Closes the trip in the homeland at tripEndDate unless the last entry already is the
            // homeland. For example, the entries PL then DE end with an added homeland entry. This
            // added entry sets neither IsTransit nor Source.
            if (countryChanges.Count > 0)
            {
                if (countryChanges.Last().Country == null || !countryChanges.Last().Country.Equals(homeland))
                    countryChanges.Add(new TripCountryChange { ChangeTime = tripEndDate.Truncate(), Country = homeland});
            }

            // Sorting is needed because the appended trip-end entry can be earlier than item dates
            // that lie after tripEndDate.
            return countryChanges.OrderBy(x => x.ChangeTime).ToList();
        }

        /// <summary>
        /// Find all country changes based on trips and minimal wages
        /// </summary>
        private List<TripCountryChange> FindAllChangesFromTrips(Containers.Driver.Driver driver, DateTime rangeStartDate, DateTime rangeEndTime)
        {
            var changes = new List<TripCountryChange>();
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var tripStorage = new TripStorage(unitOfWork);
                // Trips are processed in start order, and each one adds its own chain of changes
                // ending in the homeland. A null result from LoadAll becomes null here, and
                // ApplyTmsData turns it into an empty list.
                foreach (var trip in tripStorage.LoadTripsContainingPeriod(driver, rangeStartDate, rangeEndTime, includeFerryCrossing: true, includeBorderSwitching: true).OrderBy(x=>x.StartDate).ToList())
                {
                    var itemsStorage = new TripItemStorage(unitOfWork);
                    changes.AddRange(FindAllCountryChangesFromTripItems(ApplyTmsData(itemsStorage.LoadAll(trip.Id)?.ToList()), trip.EndDate));
                }
            }

            return changes;
        }

        /// <summary>
        /// Find all country changes based on gps data
        /// </summary>
        private List<TripCountryChange> FindAllChangesFromGps(Containers.Driver.Driver driver, DateTime rangeStartDate, DateTime rangeEndTime)
        {
            var changes = new List<TripCountryChange>();
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var gpsStorage = new GpsDataStorage(unitOfWork);
                // DriverId must have a value, or the .Value access throws
                // InvalidOperationException.
                foreach (var item in gpsStorage.Load(driver.DriverId.Value, rangeStartDate, rangeEndTime))
                {
                    // Only minimal-wage stays with both dates set and different from each other
                    // are used. Each one yields two entries: the country entered at ArriveDate,
                    // and a null-country marker at LeaveDate that ends the stay.
                    if (item.IsMinimalWages && item.ArriveDate != null && item.LeaveDate != null && item.ArriveDate != item.LeaveDate)
                    {
                        changes.Add(new TripCountryChange
                        {
                            ChangeTime = item.ArriveDate.Value.ProcessInvalidLocalDate().ConvertToUniversalTime().Truncate(),
                            Country = _countriesDictionary.FindCountryByName(item.Country, true),
                            TargetCountry = _countriesDictionary.FindCountryByName(item.TargetCountry, asRateCountry: false),
                            IsTransit = item.IsTransit,
                            Source = TripCountryChangeSource.Gps
                        });

                        changes.Add(new TripCountryChange
                        {
                            ChangeTime = item.LeaveDate.Value.ProcessInvalidLocalDate().ConvertToUniversalTime().Truncate(),
                            Country = null,
                            IsTransit = false,
                            Source = TripCountryChangeSource.Gps
                        });
                    }
                }
            }

            return changes;
        }

        /// <summary>
        /// Apply <see cref="TmsDataGenerator"/> data to trip items
        /// </summary>
        private List<TripItem> ApplyTmsData(List<TripItem> tripItems)
        {
            if (tripItems == null)
                return new List<TripItem>();

            // Built through Copy() and sorted by date before AddMissingCountryChange rewrites
            // IsTransit and DestinationCountry on the items. It is the reference for the transit
            // and country lookups in the loop below.
            var allCountryChanges = tripItems
                .Where(x => x.TripEvent == TripEventEnum.ChangeCountry)
                .OrderBy(x => x.EventDate)
                .Select(x => x.Copy())
                .ToList();
            var allTripItems = tripItems.ToList();
            // Items before the cutoff are kept as they are, and only later items get TMS
            // treatment. An item with a null EventDate fails both comparisons, so it lands in
            // neither list.
            var tripItemsWithoutTms = tripItems.Where(x => x.EventDate < TimesheetForeignCountryAmounts.MobilityPackageFirstChanges.ConvertToUniversalTime()).ToList();
            tripItems = tripItems.Where(x => x.EventDate >= TimesheetForeignCountryAmounts.MobilityPackageFirstChanges.ConvertToUniversalTime()).OrderBy(x => x.EventDate).ToList();
            // With nothing after the cutoff, only the earlier items are returned, trimmed to the
            // trip range.
            if (!tripItems.Any())
                return TrimToTripRange(tripItemsWithoutTms);

            var tmsGenerator = new TmsDataGenerator();
            // TMS data is generated from every item, including those before the cutoff.
            var tmsData = tmsGenerator.GetTmsData(allTripItems).OrderBy(x => x.DisplayedLoadingDate).ToList();
            // Without TMS routes every item is returned unchanged, including those with no date.
            if (!tmsData.Any())
                return TrimToTripRange(allTripItems);

            // Add lacking country changes to the trip items
            tripItems = AddMissingCountryChange(tripItems, tmsData);
            // Only cabotage, empty cabotage, cross-trade and HRTRet routes with both displayed
            // dates can clear the transit flag.
            foreach (var tms in tmsData.Where(x=>(x.Type == TmsRouteType.Cabotage || x.Type == TmsRouteType.CabotageEmpty || x.Type == TmsRouteType.CrossTrade || x.Type == TmsRouteType.HRTRet) 
                                                 && x.DisplayedLoadingDate!=null && x.DisplayedUnloadingDate!=null))
            {
                // Find outgoing country change that covers the same period and determine configuration and cabotage status based on its country
                foreach (var item in tripItems.Where(x => x.EventDate >= tms.DisplayedLoadingDate && x.EventDate < tms.DisplayedUnloadingDate 
                                                                                                  && !IsPreviousCountryChangeTransit(x, allCountryChanges)))
                {
                    // Country in force at the item's time, taken from the last original country
                    // change at or before it.
                    var country = GetCountryForItem(item, allCountryChanges);
                    if (country != null && _countryToMinimalConfiguration.ContainsKey(country.Id))
                    {
                        var minimalConfiguration = _countryToMinimalConfiguration[country.Id];
                        // && binds tighter than ||, so an item is skipped when the country
                        // excludes cabotage and the route is Cabotage/CabotageEmpty, or when it excludes
                        // cross-trade and the route is CrossTrade/HRTRet.
                        if (!minimalConfiguration.IncludeCabotage && (tms.Type == TmsRouteType.Cabotage || tms.Type == TmsRouteType.CabotageEmpty) || !minimalConfiguration.IncludeCrossTrade && (tms.Type == TmsRouteType.CrossTrade || tms.Type == TmsRouteType.HRTRet))
                        {
                            continue;
                        }
                    }

                    // AddMissingCountryChange marked every item as transit, so only items inside a
                    // qualifying route window and not skipped above end up non-transit. Those
                    // include items whose country has no configuration.
                    item.IsTransit = false;
                }
            }

            // Pre-cutoff items come first, followed by the processed items in date order.
            tripItemsWithoutTms.AddRange(tripItems);
            return TrimToTripRange(tripItemsWithoutTms);
        }

        private List<TripItem> AddMissingCountryChange(List<TripItem> tripItems, List<TmsData> tmsData)
        {
            // Drops non-boundary events, such as loading stops, that fall exactly on a TMS loading
            // or unloading date, so that the date is re-added below as a plain country change.
            tripItems.RemoveAll(x => x.TripEvent != TripEventEnum.ChangeCountry && x.TripEvent != TripEventEnum.Begin && x.TripEvent != TripEventEnum.Finish &&
                                     x.EventDate != null && tmsData.Any(y =>
                                         y.DisplayedLoadingDate == x.EventDate ||
                                         y.DisplayedUnloadingDate == x.EventDate));
                                   
            // Add missing country changes from TMS Data
            var countryChangesFromLoadingDate = tmsData.Where(x => x.DisplayedLoadingDate != null && tripItems.All(y => y.EventDate != x.DisplayedLoadingDate)).Select(x => new TripItem { TripEvent = TripEventEnum.ChangeCountry, EventDate = x.DisplayedLoadingDate}).ToList();
            tripItems.AddRange(countryChangesFromLoadingDate);
            // The check runs against the list that already holds the added loading dates, so an
            // unloading date equal to another route's loading date is not added twice. The added
            // items carry no DestinationCountry.
            var countryChangesFromUnloadingDate = tmsData.Where(x => x.DisplayedUnloadingDate != null && tripItems.All(y => y.EventDate != x.DisplayedUnloadingDate)).Select(x => new TripItem { TripEvent = TripEventEnum.ChangeCountry, EventDate = x.DisplayedUnloadingDate }).ToList();
            tripItems.AddRange(countryChangesFromUnloadingDate);

            // Mark all country changes as transit, rest of code will set them to false when needed
            tripItems = tripItems.OrderBy(x => x.EventDate).ToList();
            // Every item starts as transit, and ApplyTmsData clears the flag only inside
            // qualifying route windows.
            tripItems.ForEach(x=> x.IsTransit = true);

            // Lists with two or fewer items are returned without filling or removing countries.
            if (tripItems.Count <= 2)
                return tripItems;

            // When destination country is missing take it from previous country change, remove country changes that still have none
            var lastValidCountry = tripItems[0];
            // Carries the country forward from index 1 onward, and each filled item passes its
            // country on to the next. For example, [PL, null, null, DE] becomes [PL, PL, PL, DE].
            // A missing country at index 0 is never filled, so it and the nulls that follow it are
            // removed below.
            for (int i = 1; i < tripItems.Count; i++)
            {
                if (tripItems[i].DestinationCountry == null)
                    tripItems[i].DestinationCountry = lastValidCountry.DestinationCountry;
                lastValidCountry = tripItems[i];
            }

            foreach (var itemWithoutCountry in tripItems.Where(x => x.DestinationCountry == null).ToList())
            {
                tripItems.Remove(itemWithoutCountry);
            }

            return tripItems;
        }

        /// <summary>
        /// Remove country changes that are outside trip time, based on first start and last end event
        /// </summary>
        private List<TripItem> TrimToTripRange(List<TripItem> allItems)
        {
            // Works on a new list, so the caller's list is not filtered in place.
            var tripItems = allItems.ToList();

            // Keeps items from the last Begin to the first Finish, bounds included. When a bound
            // exists, items with a null EventDate fail the comparison and are dropped.
            var beginItem = allItems.LastOrDefault(x => x.TripEvent == TripEventEnum.Begin);
            var endItem = allItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Finish);
            if (beginItem != null)
                tripItems = tripItems.Where(x => x.EventDate >= beginItem.EventDate).ToList();
            if (endItem != null)
                tripItems = tripItems.Where(x => x.EventDate <= endItem.EventDate).ToList();

            return tripItems;
        }
        private bool IsPreviousCountryChangeTransit(TripItem item, List<TripItem> countryChanges)
        {
            // Looks at the last change at or before the item, which can be the item itself when
            // the times match. With no earlier change the result is false. The list must be sorted
            // by EventDate.
            return countryChanges.LastOrDefault(x => x.EventDate <= item.EventDate)?.IsTransit ?? false;
        }

        /// <summary>
        /// Get country for item from list of country changes:  get last country change before item
        /// </summary>
        private Country GetCountryForItem(TripItem item, List<TripItem> countryChanges)
        {
            // Returns null when no change is at or before the item, and the caller then clears
            // transit without a configuration check.
            return countryChanges.LastOrDefault(x => x.EventDate <= item.EventDate)?.DestinationCountry;
        }

        /// <summary>
        /// Remove country changes that are same as previous ones
        /// </summary>
        private List<TripCountryChange> GetDistinctCountryChanges(List<TripCountryChange> orderedCountryChanges)
        {
            var distinctCountryChanges = new List<TripCountryChange>();

            foreach (var cc in orderedCountryChanges)
            {
                // Each entry is compared only with the last entry kept, not with its direct
                // predecessor in the input.
                if (!IsEqualCountryChange(distinctCountryChanges.LastOrDefault(), cc))
                    distinctCountryChanges.Add(cc);
            }

            return distinctCountryChanges;
        }

        private bool IsEqualCountryChange(TripCountryChange first, TripCountryChange second)
        {
            // The first entry always survives, because there is nothing kept to compare it with
            // yet.
            if (first == null)
                return false;

            // Same time counts as a duplicate whenever the kept entry has a country, whatever the
            // new entry's country is. It also counts when both countries are null. For example, a
            // kept DE at 10:00 absorbs an AT at 10:00.
            if (first.ChangeTime == second.ChangeTime && (first.Country != null || first.Country == null && second.Country==null))
                return true;

            // Independent of time, an entry with the same country (or both null) and the same
            // transit flag repeats the kept one. For example, a non-transit DE at 14:00 after a
            // kept non-transit DE at 10:00 is dropped.
            if ((first.Country != null && first.Country.Equals(second.Country) || first.Country == null && second.Country == null) && first.IsTransit == second.IsTransit)
                return true;
            return false;
        }

        private void InitMinimalConfiguration()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var minimalCountryRateConfigurationStorage = new MinimalCountryRateConfigurationStorage(unitOfWork);
                var configurations = minimalCountryRateConfigurationStorage.GetAllForeignConfigurations();

                foreach (var minimalConfiguration in configurations)
                {
                    // The first configuration per country id wins. Later calls add only ids not
                    // yet present and never replace an entry that is already there.
                    if (!_countryToMinimalConfiguration.ContainsKey(minimalConfiguration.Country.Id))
                        _countryToMinimalConfiguration[minimalConfiguration.Country.Id] = minimalConfiguration;
                }
            }
        }

        /// <summary>
        /// Some countries are not configured but their codes matches to already saved configuration.
        /// In this cases we search for this simillar configuration and use it
        /// Matching criteria is equal countries code
        /// </summary>
        private Country MapCountryToSimilarCountryWithMinimalConfigurtion(Country countryToMap)
        {
            if (countryToMap == null)
                return null;
            // An id that has been mapped once keeps that result for the life of the instance, even
            // if InitMinimalConfiguration adds configurations later.
            if (_countryToMinimalCountry.ContainsKey(countryToMap.Id))
                return _countryToMinimalCountry[countryToMap.Id];

            // Picks a configured country whose Code equals this country's Code by ordinal
            // comparison, and falls back to the country itself when none matches.
            var country = _countryToMinimalConfiguration.Values.FirstOrDefault(x => String.Equals(x.Country.Code, countryToMap.Code))
                              ?.Country ?? countryToMap;

            _countryToMinimalCountry[countryToMap.Id] = country;

            return country;
        }
    }
}
