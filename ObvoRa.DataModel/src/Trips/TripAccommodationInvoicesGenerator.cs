/*
 * Rebuilds a trip's automatic accommodation refund invoices. It first removes the trip's earlier
 * ones, then adds one payroll invoice per currency, built from accommodations on regular rest
 * outside the homeland on days the driver's contract allows. The generation mode is read once from
 * configuration in the constructor, while the license check runs on every call and gates
 * everything, including the removal. Old invoices are recognised by the same description prefix
 * that new ones carry, so that text links the two steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.License;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Trips
{
    public class TripAccommodationInvoicesGenerator
    {
        public const string AccommodationInvoiceDescription = "Zwrot kosztów noclegu";

        private readonly ILicenseVerifierService _licenseVerifierService;
        private readonly PaymentMethodDictionary _paymentMethodsDictionary;
        private readonly DriverContractReaderModel _driverContractReader;
        
        private readonly TripAccommodationInvoiceMode _accommodationInvoiceMode;

        public TripAccommodationInvoicesGenerator(ILicenseVerifierService licenseVerifierService,
            IModelCreator modelCreator,
            PaymentMethodDictionary paymentMethodsDictionary,
            DriverContractReaderModel driverContractReader)
        {
            _licenseVerifierService = licenseVerifierService;
            _paymentMethodsDictionary = paymentMethodsDictionary;
            _driverContractReader = driverContractReader;

            _accommodationInvoiceMode = modelCreator.Create<TripAccommodationInvoiceGenerationConfiguration>().Value;
        }

        public List<TripInvoices> RefreshAccommodations(Trip trip)
        {
            int rate = 1;
            List<TripInvoices> tripInvoices = new List<TripInvoices>();
            if (!_licenseVerifierService.CheckLicense(ProductFeature.TripsAutoInvoices))
            {
                return tripInvoices;
            }

            // Removal runs before the mode check, so with mode Off old accommodation invoices are
            // still cleared and none are added. Null or empty descriptions are skipped, and ToList
            // takes a snapshot so the collection is not changed while it is being enumerated.
            trip.TripInvoices.Where(x => !string.IsNullOrEmpty(x.Description) && x.Description.StartsWith(AccommodationInvoiceDescription))
                .ToList()
                .ForEach(x => trip.TripInvoices.Remove(x));

            if (_accommodationInvoiceMode == TripAccommodationInvoiceMode.Off)
            {
                return tripInvoices;
            }

            List<TripAccommodation> accommodationsToProcess = trip.TripAccommodations.Where(x => x.IsOnRegularRest && !x.Country.Homeland && IsSanitarityEnabledForDriverForDay(x.Date)).ToList();

            // The PLN total decides whether anything is generated. For example, nights of 50 PLN
            // and -50 PLN sum to 0, so no invoice is created even though the foreign amounts
            // exist.
            if (!accommodationsToProcess.Any() || accommodationsToProcess.Sum(x => x.AmountPLN) <= 0.0m)
            {
                return tripInvoices;
            }

            // Three EUR nights and one CZK night give two invoices, each summing Amount in its own
            // currency, with descriptions ending "X 3" and "X 1". Rate is always 1, and the
            // invoice date is the local date of the first Finish item, or today if there is none.
            foreach (var currencyAccGroup in accommodationsToProcess.GroupBy(x => x.Currency))
            {
                var invoice = new TripInvoices()
                {
                    CurrencyDate = trip.ExchangeRateDate,
                    Trip = trip,
                    Currency = currencyAccGroup.Key,
                    InvoiceDate = trip.TripItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Finish)?.EventDate?.ConvertToLocalTime().Date ?? DateTime.Now.Date,
                    PaymentMethod = _paymentMethodsDictionary.Payroll,
                    CurrencyAvailableStatus = CurrencyAvailableStatus.Retrieved,
                    Rate = rate,
                    Amount = currencyAccGroup.Sum(x=> x.Amount),
                    Description = $"{AccommodationInvoiceDescription} X {currencyAccGroup.Count()}"
                };

                tripInvoices.Add(invoice);
            }
            trip.TripInvoices.AddRange(tripInvoices);
            // Callers still holding the previous collection reference keep that instance, which
            // also received the added invoices.
            trip.TripInvoices = new Caliburn.Micro.BindableCollection<TripInvoices>(trip.TripInvoices);
            return tripInvoices;
        }

        /// <summary>
        /// A contract flag that skips generation wins over the date. With no active contract, only
        /// the date check applies, and a day exactly at SanitarityStartTime counts.
        /// </summary>
        protected bool IsSanitarityEnabledForDriverForDay(DateTime dayInLocal)
        {
            DriverContract activeContract = _driverContractReader.FindActiveContract(dayInLocal);
            if (activeContract != null && activeContract.SkipAccommodationInvoiceGeneration)
            {
                return false;
            }

            return dayInLocal >= TripSanitarityGenerator.SanitarityStartTime;
        }
    }
}
