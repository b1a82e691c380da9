/*
 * Moves a trip to a new exchange-rate date. Every part, accommodation, invoice and loan is
 * reconverted to PLN with rates that the currency table cache returns for that date, and the trip
 * is then saved with fresh totals. The steps run in this order because the totals passed to the
 * saver read the PLN amounts written in the loops. The rate cache is created once per refresher,
 * while a new converter and saver are made on each call.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Converters.Currencies;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Trips
{
    public class TripExchangeRatesRefresher
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly CurrencyTableCache _currencyTableCache;
        private readonly TripPartArithmetic _tripPartArithmetic;
        private readonly TripInvoiceArithmetic _tripInvoiceArithmetic;

        public TripExchangeRatesRefresher(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _currencyTableCache = modelCreator.Create<CurrencyTableCache>();
            _tripPartArithmetic = new TripPartArithmetic();
            _tripInvoiceArithmetic = new TripInvoiceArithmetic(modelCreator);
        }

        public void RefreshTripExchangeRateDate(Trip trip, DateTime newExchangeRateDate)
        {
            var currencyConverter = new CurrencyConverter();

            // This is set first because the part loop reads the date from the trip rather than
            // from the parameter.
            trip.ExchangeRateDate = newExchangeRateDate;

            foreach (var part in trip.TripParts)
            {
                var pl = currencyConverter.ConvertCurrencyToPLN(part.Amount, _currencyTableCache.GetExchangeRateForCurrency(trip.ExchangeRateDate, part.AmountCurrency));

                // The converted PLN amount goes into HomelandCurrencyRate, alongside the rate and
                // table number that were used.
                part.HomelandCurrencyRate = pl.Amount;
                part.ExchangeRate = pl.ExchangeRate;
                part.ExchangeRateTableNumber = pl.ExchangeRateTableNumber;
            }

            foreach (var accommodation in trip.TripAccommodations)
            {
                // Accommodations, invoices and loans each keep their own date field, so each one
                // is overwritten before the lookup that reads it.
                accommodation.RateDate = newExchangeRateDate;

                var pl = currencyConverter.ConvertCurrencyToPLN(accommodation.Amount, _currencyTableCache.GetExchangeRateForCurrency(accommodation.RateDate, accommodation.Currency));

                accommodation.ExchangeRate = pl.ExchangeRate;
                accommodation.ExchangeRateTableNumber = pl.ExchangeRateTableNumber;
            }

            foreach (var invoice in trip.TripInvoices)
            {
                invoice.CurrencyDate = newExchangeRateDate;

                var pl = currencyConverter.ConvertCurrencyToPLN(invoice.Amount, _currencyTableCache.GetExchangeRateForCurrency(invoice.CurrencyDate, invoice.Currency));
                invoice.AmountPLN = pl.Amount;
                invoice.Rate = pl.ExchangeRate;
                invoice.ExchangeRateTableNumber = pl.ExchangeRateTableNumber;
            }

            foreach (var loan in trip.TripLoans)
            {
                loan.CurrencyDate = newExchangeRateDate;

                var pl = currencyConverter.ConvertCurrencyToPLN(loan.Amount, _currencyTableCache.GetExchangeRateForCurrency(loan.CurrencyDate, loan.Currency));
                loan.AmountPLN = pl.Amount;
                loan.Rate = pl.ExchangeRate;
                loan.ExchangeRateTableNumber = pl.ExchangeRateTableNumber;
            }

            var tripSaver = new TripSaver(_unitOfWorkFactory);
            // Invoices count only if paid in cash or by payroll, while accommodations, loans and
            // parts are summed in full from the values just written.
            tripSaver.SaveTripData(trip,
                _tripInvoiceArithmetic.SumTripInvoices(trip.TripInvoices),
                trip.TripAccommodations.Sum(accommodation => accommodation.AmountPLN),
                trip.TripLoans.Sum(loan => loan.AmountPLN),
                _tripPartArithmetic.SumTripParts(trip.TripParts));
        }
    }
}
