/*
 * Builds a driver's trips from a list of trip items and returns them, with errors collected in
 * Errors. Create resets the per-run state: the set of exchange-rate dates whose download failed,
 * the accommodation pool and the default start date. GroupItemsToTrips then cuts the list at each
 * Finish item back to the latest Begin item. If no accommodations were passed in, it first
 * generates the pool once from the Begin/Finish spans of the items sorted by date. Each group
 * becomes a trip with dates, exchange rates, parts, accommodations from the pool, invoices,
 * sanitarity and invoice PLN amounts, in that order, and is kept unless it is a single tiny part.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Converters.Currencies;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Trips.TripParts;
using ObvoRa.DataModel.Activities;
using ObvoRa.Localization.Properties; 
using TripInvoices = ObvoRa.DataModel.Containers.Trips.TripInvoices;

namespace ObvoRa.DataModel.Trips.GroupTrips
{
    public class TripsFromItemsCreator : ITripsFromItemsCreator
    {
        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly TripRateDateSetter _exchangeRateDateSetter;
        private readonly TripRateDateSetter _calculationDateSetter;
        private readonly TripNumberGenerator _tripNumberGenerator;
        private readonly TripPartGenerator _tripPartGenerator;
        private readonly ITripExchangeRateDownloader _tripExchangeRateDownloader;
        private readonly TripAllowanceAlgorithm _tripAllowanceAlgorithm;
        private readonly TripAllowanceLoader _allowanceLoader;
        private readonly CurrencyTableCache _currencyTableCache;
        private readonly CountriesDictionary _countriesDictionary;
        private readonly DestinationCountriesDictionary _destinationCountriesDictionary;
        private readonly ILicenseVerifierService _licenseVerifierService;
        private readonly PaymentMethodDictionary _paymentMethodDictionary;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        /// <summary>
        /// Read once in the constructor. When true, a trip whose items name more than one foreign
        /// destination country gets the dictionary's many-countries entry instead of the first such
        /// country.
        /// </summary>
        private readonly bool _setMultipleDestinationCountriesConfigurationValue;
        /// <summary>
        /// Exchange-rate dates whose download failed during the current Create call. Later trips
        /// with the same date skip the download, so each failing date adds only one error message
        /// per run.
        /// </summary>
        private HashSet<DateTime> _stopDownloadingExchangeRatesForDate;
        /// <summary>
        /// Pool of accommodations that trips take from by date. Create overwrites the initializer
        /// with its argument. Null means RefreshAccommodations must generate the pool.
        /// </summary>
        private List<TripAccommodation> _tripAccommodations = new List<TripAccommodation>();
        /// <summary>
        /// Fallback passed to the calculation-date setter, and the first calculation date and
        /// settlement month given to each new trip.
        /// </summary>
        private DateTime _defaultStartDate;

        /// <summary>
        /// Replaced by a new list on each Create call. Holds one message per exchange-rate date
        /// that could not be downloaded.
        /// </summary>
        public List<string> Errors { get; set; }

        public TripsFromItemsCreator(
            IModelCreator modelCreator,
            IUnitOfWorkFactory unitOfWorkFactory,
            ILicenseVerifierService licenseVerifierService,
            TripRateDateSetter exchangeRateDateSetter,
            TripRateDateSetter calculationDateSetter,
            TripNumberGenerator tripNumberGenerator,
            TripPartGenerator tripPartGenerator,
            ITripExchangeRateDownloader tripExchangeRateDownloader,
            TripAllowanceAlgorithm tripAllowanceAlgorithm,
            TripAllowanceLoader allowanceLoader,
            CurrencyTableCache currencyTableCache,
            IActivitiesLoader activitiesLoader,
            IDriverPlacesLoader driverPlacesLoader
        )
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _licenseVerifierService = licenseVerifierService;
            _exchangeRateDateSetter = exchangeRateDateSetter;
            _calculationDateSetter = calculationDateSetter;
            _tripNumberGenerator = tripNumberGenerator;
            _tripPartGenerator = tripPartGenerator;
            _tripExchangeRateDownloader = tripExchangeRateDownloader;
            _tripAllowanceAlgorithm = tripAllowanceAlgorithm;
            _allowanceLoader = allowanceLoader;
            _currencyTableCache = currencyTableCache;

            // The configuration is read only here, so later changes to it do not reach an existing
            // instance.
            _setMultipleDestinationCountriesConfigurationValue =
                _modelCreator.Create<TripSetMultipleDestinationCountriesConfiguration,
                        ConfigurationName>()
                    .Value;
            _countriesDictionary = new CountriesDictionary(unitOfWorkFactory);
            _destinationCountriesDictionary = new GroupTripsDestinationCountriesDictionary(unitOfWorkFactory);
            _paymentMethodDictionary = new PaymentMethodDictionary(unitOfWorkFactory);
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;
        }

        /// <summary>
        /// Grouping follows the list order as given, not EventDate order. A null
        /// initialAccommodations makes the pool be generated from the items, while any list, even
        /// an empty one, is used as it is.
        /// </summary>
        public List<Trip> Create(Driver driver, List<TripItem> items, DateTime defaultStartDate, List<TripAccommodation> initialAccommodations = null)
        {
            // Recreated so that failures from an earlier call do not block downloads in this one.
            _stopDownloadingExchangeRatesForDate = new HashSet<DateTime>();
            _tripAccommodations = initialAccommodations;
            _defaultStartDate = defaultStartDate;

            Errors = new List<string>();

            return GroupItemsToTrips(driver, items);
        }

        /// <summary>
        /// Items after the last Finish, or with no Finish at all, produce no trip. A second Begin
        /// before a Finish moves the start forward, so the items before it are left out of every
        /// trip.
        /// </summary>
        private List<Trip> GroupItemsToTrips(Driver driver, List<TripItem> orderedItems)
        {
            RefreshAccommodations(driver, orderedItems);
            var createdTrip = new List<Trip>();

            int startIndex = 0;
            for (int currenIndex = 0; currenIndex < orderedItems.Count; currenIndex++)
            {
                bool isStartItem = orderedItems[currenIndex].TripEvent == TripEventEnum.Begin;
                if (isStartItem)
                {
                    startIndex = currenIndex;
                }

                bool isEndItem = orderedItems[currenIndex].TripEvent == TripEventEnum.Finish;
                if (isEndItem)
                {
                    // Takes the items from the last TripStart up to and including this TripFinish.
                    // For example, start at index 3 and finish at index 7 gives Take(5), items 3
                    // to 7. If no TripStart came since the previous finish, startIndex points just
                    // past that finish, so earlier items are not grouped again. Before any start it
                    // is 0.
                    var tripItems = orderedItems.Skip(startIndex).Take(currenIndex - startIndex + 1).ToList();

                    // For each TMS item in the group whose counterpart is not in the group, the
                    // counterpart is searched for in the whole list and appended. The counterpart
                    // has the same DocNumber and the other event. For example, a group holding
                    // only the Finish of document X gets X's Begin from an earlier group. The
                    // appended item goes at the end of the list, not in date order.
                    var tmsItems = tripItems.Where(t => t.IsTms).ToList();
                    foreach (var tmsTripItem in tmsItems)
                    {
                        if (!tmsItems.Any(i => i.DocNumber == tmsTripItem.DocNumber && i.TripEvent != tmsTripItem.TripEvent))
                        {
                            var startItem =
                                orderedItems.FirstOrDefault(
                                    i => i.DocNumber == tmsTripItem.DocNumber && i.TripEvent != tmsTripItem.TripEvent);
                            if (startItem != null)
                                tripItems.Add(startItem);
                        }
                    }
                    var trip = CreateTripForItems(driver, tripItems);
                    // Drops a trip that is a single part of size 0.1 or less. A part of 0.1 is
                    // dropped and one of 0.11 is kept. Dropped trips skip the deduction refresh,
                    // and the next group still starts after this Finish.
                    if (!(trip.TripParts.Count == 1 && trip.TripParts[0].PartSize.ToDecimal() <= 0.1m))
                    {
                        _modelCreator.Create<AlimonyDeductionModel>().RefreshDeduction(trip);
                        createdTrip.Add(trip);
                    }
                    startIndex = currenIndex + 1;
                }
            }

            return createdTrip;
        }

        /// <summary>
        /// The steps run in a fixed order, because each one reads what the previous ones set on the
        /// trip. Dates and rate dates come first, then rates, part modes and parts, then
        /// accommodations, invoices and sanitarity, and last the PLN conversion of the invoices
        /// that those steps produced.
        /// </summary>
        private Trip CreateTripForItems(Driver driver, List<TripItem> tripItems)
        {
            var tripNumberPatternConfiguration =
                _modelCreator.Create<TripNumberPatternConfiguration, ConfigurationName>();
            var defaultTripTargetConfiguration =
                _modelCreator.Create<DefaultTripTargetConfiguration, ConfigurationName>();

            // CalculationDate and SettlementMonth start from the default start date. They are
            // replaced below, but the initial CalculationDate is passed to the calculation-date
            // setter as its fallback.
            var trip = new Trip
            {
                Driver = driver,
                TripNumberPattern = tripNumberPatternConfiguration.Value,
                TripTarget = defaultTripTargetConfiguration.Value,
                CalculationDate = _defaultStartDate,
                SettlementMonth = new DateTime(_defaultStartDate.Year, _defaultStartDate.Month, 1),
                TripItems = new BindableCollection<TripItem>(tripItems),
                IsTemporaryTrip = tripItems.Any(x => x.IsTemporaryTripItem)
            };
            UpdateDestinationCountry(trip);

            // For nullable dates LINQ sorts null before any value. So if any item has a null
            // EventDate, or there are no items, the start falls back to today. The end, sorted
            // descending, is the latest non-null date instead.
            var dateTimeStart = tripItems.OrderBy(x => x.EventDate).Select(x => x.EventDate).FirstOrDefault();
            // The rate-date setters work on local times. The trip itself stores the start and end
            // converted back to UTC.
            var startDate = dateTimeStart.HasValue
                ? dateTimeStart.Value.ConvertToLocalTime()
                : DateTime.Now.Date;
            var dateTimeEnd = tripItems.OrderByDescending(x => x.EventDate).Select(x => x.EventDate).FirstOrDefault();
            var endDate = dateTimeEnd.HasValue ? dateTimeEnd.Value.ConvertToLocalTime() : DateTime.Now.Date;

            trip.StartDate = startDate.ConvertToUniversalTime();
            trip.EndDate = endDate.ConvertToUniversalTime();

            trip.CalculationDate = _calculationDateSetter.GetDefaultRateDate(startDate, endDate, trip.CalculationDate);
            // First day of the calculation date's month, for example calculation date 17 March
            // gives 1 March.
            trip.SettlementMonth = new DateTime(trip.CalculationDate.Year, trip.CalculationDate.Month, 1);
            // The exchange-rate date is based on the recalculated calculation date and then
            // adjusted by the holiday checker to a working day on or before it.
            trip.ExchangeRateDate = HolidayChecker.GetInstance(_unitOfWorkFactory).FindFirstPreviousWorkingDayFromDate(
                _exchangeRateDateSetter.GetDefaultRateDate(startDate, endDate, trip.CalculationDate));

            // May replace ExchangeRateDate with a forced date, so this must run before anything
            // below reads that date.
            FetchExchangeRates(trip);

            var homePartModeConfiguration = _modelCreator.Create<TripPartTypeConfiguration, ConfigurationName>().Value;
            var foreignCountryPartModeConfiguration =
                _modelCreator.Create<TripPartForeignCountryModeConfiguration, ConfigurationName>().Value;
           
            trip.ForeignCountryPartGenerationMode = foreignCountryPartModeConfiguration;
            // The part-type configuration value is cast to the generation mode enum. Both modes
            // must be set before parts are generated from this trip.
            trip.HomlandPartGenerationMode = (TripPartGenerationMode)homePartModeConfiguration;

            trip.TripParts = _tripPartGenerator.GenerateTripParts(trip, _tripAllowanceAlgorithm);

            // Fills trip.TripAccommodations, which the invoice generator below works from.
            GenerateAccomodations(trip);

            var driverContractReaderModel =
                _modelCreator.Create<DriverContractReaderModel, Driver>(driver);

            var tripInvoicesGenerator =
                new TripAccommodationInvoicesGenerator(_licenseVerifierService, _modelCreator,
                    _paymentMethodDictionary, driverContractReaderModel);
            tripInvoicesGenerator.RefreshAccommodations(trip);

            var tripSanitarity =
                new TripSanitarityGenerator(_unitOfWorkFactory,_modelCreator, _licenseVerifierService, _paymentMethodDictionary, driverContractReaderModel);
            tripSanitarity.RefreshSanitarity(trip);

            // Runs last so that invoices added by both generators are converted.
            RefreshInvoiceExchangeRates(trip);

            return trip;
        }

        /// <summary>
        /// For each invoice, looks up the cached rate for its currency date and currency, converts
        /// the amount to PLN, and stores the rate, table number and PLN amount. A null or PLN
        /// currency counts as Retrieved. Any other currency takes the cache's availability status
        /// for that date.
        /// </summary>
        private void RefreshInvoiceExchangeRates(Trip trip)
        {
            var currencyConverter = new CurrencyConverter();
            foreach (TripInvoices tripInvoices in trip.TripInvoices)
            {
                AmountWithCurrencyRate amountWithCurrencyRate =
                    currencyConverter.ConvertCurrencyToPLN(tripInvoices.Amount,
                        _currencyTableCache.GetExchangeRateForCurrency(tripInvoices.CurrencyDate,
                            tripInvoices.Currency));
                tripInvoices.Rate = amountWithCurrencyRate.ExchangeRate;
                tripInvoices.ExchangeRateTableNumber = amountWithCurrencyRate.ExchangeRateTableNumber;
                tripInvoices.CurrencyAvailableStatus = tripInvoices.Currency == null ||
                                                       tripInvoices.Currency.Equals(_currencyTableCache.Pln)
                    ? CurrencyAvailableStatus.Retrieved
                    : _currencyTableCache.IsCurrencyRateAvailable(tripInvoices.CurrencyDate,
                        tripInvoices.Currency);
                tripInvoices.AmountPLN = amountWithCurrencyRate.Amount;
            }
        }

        private void FetchExchangeRates(Trip trip)
        {
            // A forced date replaces the trip's rate date, and no download is attempted at all in
            // that case.
            if (_tripExchangeRateDownloader.ForcedExchangeRateDate != null)
            {
                if (!trip.ExchangeRateDate.Equals(_tripExchangeRateDownloader.ForcedExchangeRateDate))
                {
                    trip.ExchangeRateDate = _tripExchangeRateDownloader.ForcedExchangeRateDate.Value;
                }
                return;
            }

            // The date already failed earlier in this run. Skipping it here keeps the error from
            // being added again.
            if (_stopDownloadingExchangeRatesForDate.Contains(trip.ExchangeRateDate))
            {
                return;
            }

            var error = string.Empty;
            Execute.OnUIThread(() => error = _tripExchangeRateDownloader.FetchExchangeRates(trip));

            if (!string.IsNullOrEmpty(error))
            {
                // The forced date is checked again after a failed fetch. If it is now set, the
                // fetch is retried once on that date.
                if (_tripExchangeRateDownloader.ForcedExchangeRateDate != null)
                {
                    trip.ExchangeRateDate = _tripExchangeRateDownloader.ForcedExchangeRateDate.Value;
                    Execute.OnUIThread(() => error = _tripExchangeRateDownloader.FetchExchangeRates(trip));
                }
            }

            if (!string.IsNullOrEmpty(error))
            {
                // Records the date that finally failed, which after a retry is the forced date.
                _stopDownloadingExchangeRatesForDate.Add(trip.ExchangeRateDate);
                Errors.Add(string.Format("{0} {1}", error, Resources.RecalculateTripsAfterDownloadingExchangeRates));
            }
        }

        /// <summary>
        /// When generation is switched off, the trip's TripAccommodations is left as it is. This
        /// also keeps the pool, which can still be null, from being enumerated.
        /// </summary>
        private void GenerateAccomodations(Trip trip)
        {
            var generateTripAccommodations =
                _modelCreator.Create<GenerateTripAccommodationsConfiguration, ConfigurationName>();
            if (generateTripAccommodations.Value == GenerateTripAccommodationsConfiguration.GenerateTripAccommodations.False)
            {
                return;
            }

            // Keeps accommodations whose start lies between the EventDate of the first and last
            // trip item in list order, inclusive at both ends. An accommodation starting exactly
            // at the trip's first event is included.
            var filteredTripAccommodations =
                _tripAccommodations.Where(
                        x => x.AccommodationStartDate.Value >= trip.TripItems.First().EventDate.Value && x.AccommodationStartDate.Value <= trip.TripItems.Last().EventDate)
                    .ToList();
            var currencyTable = _modelCreator.Create<CurrencyTable>();

            foreach (var tripAccommodation in filteredTripAccommodations)
            {
                // The rate date must be set before the allowance is computed, because that call is
                // given the currency cache.
                tripAccommodation.RateDate = trip.ExchangeRateDate;
                tripAccommodation.SetAccommodationAllowance(_allowanceLoader,_currencyTableCache);

                // A null or PLN currency counts as Retrieved. Any other currency takes the cache's
                // availability status for the new rate date.
                tripAccommodation.CurrencyAvailableStatus = tripAccommodation.Currency == null ||
                                                            tripAccommodation.Currency.Equals(currencyTable.PLN)
                    ? CurrencyAvailableStatus.Retrieved
                    : _currencyTableCache.IsCurrencyRateAvailable(tripAccommodation.RateDate,
                        tripAccommodation.Currency);
            }

            trip.TripAccommodations = new BindableCollection<TripAccommodation>(filteredTripAccommodations);
        }

        /// <summary>
        /// Takes the destination country of the first Begin item. A real, non-empty country is
        /// marked as modified by the user. Otherwise the country is derived from the items'
        /// countries. Without a Begin item, the check applies to whatever value the trip already
        /// holds.
        /// </summary>
        private void UpdateDestinationCountry(Trip trip)
        {
            var firstTripEvent = trip.TripItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Begin);
            if (firstTripEvent != null)
            {
                trip.DestinationCountry = firstTripEvent.TripDestinationCountry;
            }

            if (trip.DestinationCountry != null && !trip.DestinationCountry.Equals(new EmptyDestinationCountry()))
            {
                trip.IsDestinationCountryModifiedByUser = true;
            }
            else
            {
                trip.DestinationCountry = GetDestinationCountry(trip.TripItems.ToList());
            }
        }

        /// <summary>
        /// Generates the pool only when none was passed to Create and generation is enabled.
        /// Otherwise it returns early, and the pool stays as it was, possibly null.
        /// </summary>
        private void RefreshAccommodations(Driver driver, List<TripItem> tripItems)
        {
            if (_tripAccommodations != null)
            {
                return;
            }

            var generateTripAccommodations =
                _modelCreator.Create<GenerateTripAccommodationsConfiguration, ConfigurationName>();
            if (generateTripAccommodations.Value == GenerateTripAccommodationsConfiguration.GenerateTripAccommodations.False)
            {
                return;
            }

            var countryName = _modelCreator.Create<TripAccomodationCountrySourceConfiguration, ConfigurationName>();
            var checkPolishNightRest =
                _modelCreator.Create<TripAddAccomodationOnlyForValidPolishNightRestConfiguration, ConfigurationName>();
            var minimalRestForAccommodation =
                _modelCreator.Create<TripMinimalRestForAccommodationConfiguration, ConfigurationName>();
            var generateTripAccommodationsConfigurationValue =
                _modelCreator.Create<GenerateTripAccommodationsConfiguration, ConfigurationName>();
            var addAccommodationForFerryTrain =
                _modelCreator.Create<AddAccommodationForFerryTrainConfiguration, ConfigurationName>();
            var skipRegularRestForAccommodations =
                _modelCreator.Create<SkipRegularRestForAccommodationsConfiguration, ConfigurationName>();

            var accomodations = new List<TripAccommodation>();
            TripItem startItem = null;
            // Sorted by EventDate here, unlike the trip grouping, which follows the caller's
            // order. So accommodation spans may not line up with the trips.
            var orderedTripsItems = tripItems.OrderBy(x => x.EventDate).ToList();
            foreach (var tmsTripItem in orderedTripsItems)
            {
                var isStartItem = tmsTripItem.TripEvent == TripEventEnum.Begin;
                if (isStartItem)
                {
                    // A later Begin replaces an earlier one, and a Finish with no Begin before it
                    // is ignored.
                    startItem = tmsTripItem;
                }

                bool isEndItem = tmsTripItem.TripEvent == TripEventEnum.Finish;
                if (isEndItem && startItem != null)
                {
                    // IndexOf returns the first equal item, which fixes the span bounds in the
                    // sorted list.
                    int indexStartItem = orderedTripsItems.IndexOf(startItem);
                    int indexEndItem = orderedTripsItems.IndexOf(tmsTripItem);

                    var tripItems1 =
                        orderedTripsItems.Skip(indexStartItem).Take(indexEndItem - indexStartItem + 1).ToList();
                    // Cleared so that a second Finish without a new Begin does not reuse this
                    // span.
                    startItem = null;

                    // Spans of fewer than two items get no accommodations.
                    if (tripItems1.Count >= 2)
                    {
                        // Unlike CreateTripForItems, these dates stay in their stored form. A null
                        // EventDate sorts first and makes the start today.
                        var startDateTmp = tripItems1.OrderBy(x => x.EventDate).Select(x => x.EventDate).FirstOrDefault();
                        var startDate = startDateTmp.HasValue
                            ? startDateTmp.GetValueOrDefault()
                            : DateTime.Now.Date;
                        var endDateTmpOrder = tripItems1.OrderByDescending(x => x.EventDate)
                            .Select(x => x.EventDate)
                            .FirstOrDefault();
                        var endDateTmp = endDateTmpOrder.HasValue ? endDateTmpOrder.GetValueOrDefault() : DateTime.Now.Date;

                        // The first item's own destination is used unless it is null or empty, in
                        // which case it is derived from all items in the span.
                        var destinationCountry = tripItems1.First().TripDestinationCountry;
                        if (destinationCountry == null || destinationCountry.Equals(new EmptyDestinationCountry()))
                        {
                            destinationCountry = GetDestinationCountry(tripItems1);
                        }

                        var generator =
                            new TripAccommodationsGenerator(_modelCreator, _unitOfWorkFactory, _activitiesLoader, _driverPlacesLoader, driver, countryName.Value,
                                checkPolishNightRest.Value,
                                generateTripAccommodationsConfigurationValue.Value, minimalRestForAccommodation.Value,
                                addAccommodationForFerryTrain.Value, skipRegularRestForAccommodations.Value);
                        // The generator gets the local times of the span's first item and of this
                        // Finish, plus a rate date from the calculation-date setter with the
                        // default start date as fallback.
                        accomodations.AddRange(generator.GenerateAccommodations(tripItems1.First().EventDate.Value.ConvertToLocalTime(), 
                            tmsTripItem.EventDate.Value.ConvertToLocalTime(),
                            tripItems1, _calculationDateSetter.GetDefaultRateDate(startDate, endDateTmp, _defaultStartDate), destinationCountry));
                    }
                }
            }

            _tripAccommodations = accomodations;
        }

        /// <summary>
        /// Collects the distinct non-null destination countries other than the homeland, in item
        /// order. For example, items with homeland, DE, FR, DE give [DE, FR]. Two or more countries
        /// with the setting on give the many-countries entry, otherwise DE. No foreign country
        /// gives the homeland.
        /// </summary>
        private Country GetDestinationCountry(List<TripItem> items)
        {
            var homelandCountry = _countriesDictionary.Homeland;
            var destinationCountryItems =
                items.Where(x => x.DestinationCountry != null)
                    .Select(x => x.DestinationCountry)
                    .Where(x => !x.Equals(_countriesDictionary.Homeland))
                    .Distinct()
                    .ToList();
            var destinationCountriesItemsCount = destinationCountryItems.Count();
            if (destinationCountriesItemsCount > 1 && _setMultipleDestinationCountriesConfigurationValue)
            {
                homelandCountry = _destinationCountriesDictionary.ManyDestinationCountry;
            }
            else if (destinationCountriesItemsCount >= 1)
            {
                homelandCountry = destinationCountryItems.First();
            }

            return homelandCountry;
        }
    }
}
