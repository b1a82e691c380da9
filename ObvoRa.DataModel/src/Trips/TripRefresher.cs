/*
 * Recomputes a trip's derived data and saves it. RefreshTrip rebuilds the trip parts, reapplies
 * accommodation allowances, reconverts invoices and loans to PLN at their own currency dates,
 * refreshes the alimony deduction, then saves. RefreshTripAccommodations replaces the
 * accommodation list with newly generated entries and saves. Both methods end with the same save
 * call, passing totals read from the values just written, so each recalculation has to finish
 * before it. The part generator, allowance loader and currency cache are built once in the
 * constructor and shared by both methods.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Converters.Currencies;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Trips
{
    public class TripRefresher
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly TripPartGenerator _tripPartGenerator;
        private readonly TripAllowanceAlgorithm _tripAllowanceAlgorithm;
        private readonly CurrencyTableCache _currencyTableCache;
        private readonly TripAllowanceLoader _allowanceLoader;
        private readonly TripPartArithmetic _tripPartArithmetic;
        private readonly TripInvoiceArithmetic _tripInvoiceArithmetic;

        public TripRefresher(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;

            // These configuration values are read once here and kept by the part generator and
            // allowance algorithm for the refresher's lifetime, unlike the accommodation settings,
            // which are read on each call below.
            var tripPartTypeConfiguration = _modelCreator.Create<TripPartTypeConfiguration, ConfigurationName>().Value;
            var tripPartForeignCountryModeConfiguration = _modelCreator.Create<TripPartForeignCountryModeConfiguration, ConfigurationName>().Value;
            var tripPartEuropeModeConfiguration = _modelCreator.Create<TripPartEuropeModeConfiguration, ConfigurationName>().Value;
            var destinationCountriesDictionary = new DestinationCountriesDictionary(unitOfWorkFactory);
            // The same allowance loader feeds the part generator and both accommodation allowance
            // loops.
            _allowanceLoader = new TripAllowanceLoader(unitOfWorkFactory);
            _tripPartGenerator = new TripPartGenerator(_modelCreator, _allowanceLoader, destinationCountriesDictionary,
                tripPartTypeConfiguration, tripPartForeignCountryModeConfiguration, tripPartEuropeModeConfiguration);
            _currencyTableCache = modelCreator.Create<CurrencyTableCache>();
            var homelandAllowanceConfiguration = modelCreator.Create<TripHomelandAllowanceDurationSourceConfiguration, ConfigurationName>().Value;
            _tripAllowanceAlgorithm = new TripAllowanceAlgorithm(destinationCountriesDictionary, _currencyTableCache, homelandAllowanceConfiguration);
            _tripPartArithmetic = new TripPartArithmetic();
            _tripInvoiceArithmetic = new TripInvoiceArithmetic(modelCreator);
        }

        public void RefreshTrip(Trip trip)
        {
            // The existing parts collection is replaced by the generated one, not updated in
            // place.
            trip.TripParts = _tripPartGenerator.GenerateTripParts(trip, _tripAllowanceAlgorithm);

            foreach (var accommodation in trip.TripAccommodations)
            {
                accommodation.SetAccommodationAllowance(_allowanceLoader, _currencyTableCache);
            }

            foreach (var invoice in trip.TripInvoices)
            {
                // Unlike the exchange-rate refresher, this keeps each invoice's stored
                // CurrencyDate and recomputes only the amount, rate and table number.
                var pl = new CurrencyConverter().ConvertCurrencyToPLN(invoice.Amount, _currencyTableCache.GetExchangeRateForCurrency(invoice.CurrencyDate, invoice.Currency));
                invoice.AmountPLN = pl.Amount;
                invoice.Rate = pl.ExchangeRate;
                invoice.ExchangeRateTableNumber = pl.ExchangeRateTableNumber;
            }

            foreach (var loan in trip.TripLoans)
            {
                var pl = new CurrencyConverter().ConvertCurrencyToPLN(loan.Amount, _currencyTableCache.GetExchangeRateForCurrency(loan.CurrencyDate, loan.Currency));
                loan.AmountPLN = pl.Amount;
                loan.Rate = pl.ExchangeRate;
                loan.ExchangeRateTableNumber = pl.ExchangeRateTableNumber;
            }

            // Runs on the trip after the rebuilt parts and converted PLN amounts above are in
            // place.
            _modelCreator.Create<AlimonyDeductionModel>().RefreshDeduction(trip);

            var tripSaver = new TripSaver(_unitOfWorkFactory);
            // The invoice total counts only cash and payroll invoices, while parts, accommodations
            // and loans are summed from the values now on the trip.
            tripSaver.SaveTripData(trip,
                _tripInvoiceArithmetic.SumTripInvoices(trip.TripInvoices),
                trip.TripAccommodations.Sum(accommodation => accommodation.AmountPLN),
                trip.TripLoans.Sum(loan => loan.AmountPLN),
                _tripPartArithmetic.SumTripParts(trip.TripParts));
        }

        public void RefreshTripAccommodations(Trip trip)
        {
            // These settings are fetched on every call, so the generator is built with the values
            // current at that moment.
            var tripAccomodationCountrySourceConfiguration = _modelCreator.Create<TripAccomodationCountrySourceConfiguration, ConfigurationName>();
            var tripAddAccomodationOnlyForValidPolishNightRestConfiguration = _modelCreator.Create<TripAddAccomodationOnlyForValidPolishNightRestConfiguration, ConfigurationName>();
            var tripMinimalRestForAccomodationConfiguration = _modelCreator.Create<TripMinimalRestForAccommodationConfiguration, ConfigurationName>();
            var generateTripAccommodationsConfiguration = _modelCreator.Create<GenerateTripAccommodationsConfiguration, ConfigurationName>();
            var addAccommodationForFerryTrainConfiguration = _modelCreator.Create<AddAccommodationForFerryTrainConfiguration, ConfigurationName>();
            var skipRegularRestForAccommodationsConfiguration = _modelCreator.Create<SkipRegularRestForAccommodationsConfiguration, ConfigurationName>();

            // A new generator is made on each call for the trip's driver.
            var tripAccommodationsGenerator = new TripAccommodationsGenerator(_modelCreator, _unitOfWorkFactory, _activitiesLoader,
                _driverPlacesLoader, trip.Driver,
                tripAccomodationCountrySourceConfiguration.Value,
                tripAddAccomodationOnlyForValidPolishNightRestConfiguration.Value,
                generateTripAccommodationsConfiguration.Value,
                tripMinimalRestForAccomodationConfiguration.Value,
                addAccommodationForFerryTrainConfiguration.Value,
                skipRegularRestForAccommodationsConfiguration.Value);
            // Accommodations are generated using the trip's exchange-rate date.
            IList<TripAccommodation> accommodations = tripAccommodationsGenerator.GenerateAccommodations(trip, trip.ExchangeRateDate);

            foreach (var accommodation in accommodations)
            {
                // Allowances are set on each generated item before the list is attached to the
                // trip.
                accommodation.SetAccommodationAllowance(_allowanceLoader, _currencyTableCache);
            }

            // The previous accommodations are replaced wholesale by a bindable collection of the
            // generated ones.
            trip.TripAccommodations = new BindableCollection<TripAccommodation>(accommodations);

            var tripSaver = new TripSaver(_unitOfWorkFactory);
            // Trip parts are not regenerated here, so their sum comes from the parts already on
            // the trip.
            tripSaver.SaveTripData(trip,
                _tripInvoiceArithmetic.SumTripInvoices(trip.TripInvoices),
                trip.TripAccommodations.Sum(accommodation => accommodation.AmountPLN),
                trip.TripLoans.Sum(loan => loan.AmountPLN),
                _tripPartArithmetic.SumTripParts(trip.TripParts));
        }
    }
}
