/*
 * Reads and saves currency exchange rates through storage classes, each call in its own unit of
 * work. It also holds the PLN currency code and a bindable list of known currencies. Both are read
 * when the object is built, and the list is rebuilt after each save. The cache and the downloader
 * use this class: the cache reads rates for a date, and the downloader saves parsed tables.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Models.Currencies
{
    public class CurrencyTable : ICurrencyTable
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public CurrencyCode PLN { get; set; }

        public CurrencyTable(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            var currencyDictionary = new CurrencyDictionary(_unitOfWorkFactory);
            // The PLN code is read once here. CreatePlnExchangeRate and the cache's PLN filtering
            // both depend on this value.
            PLN = currencyDictionary.PLN;
            CurrencyDictionary = new BindableCollection<CurrencyCode>(GetCurrencyDictionary());
        }

        public IObservableCollection<CurrencyCode> CurrencyDictionary { get; set; }

        public IEnumerable<CurrencyExchangeRate> GetCurrencies(DateTime date)
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var currencyExchangeRateStorage = new CurrencyExchangeRateStorage(uow);
                var ratesFromTable = currencyExchangeRateStorage.LoadAll(date, CurrencyExchangeRateSourceType.None).ToList();
                // Storage holds no PLN row, so a rate of 1.0 for PLN is appended. This lets
                // lookups for the base currency find an entry for any date.
                ratesFromTable.Add(CreatePlnExchangeRate(date));
                return ratesFromTable;
            }
        }

        public IEnumerable<CurrencyExchangeRate> GetCurrencies()
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var currencyExchangeRateStorage = new CurrencyExchangeRateStorage(uow);
                return currencyExchangeRateStorage.LoadAll(CurrencyExchangeRateSourceType.None);
            }
        }

        private IEnumerable<CurrencyCode> GetCurrencyDictionary()
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var currencyDictionaryStorage = new CurrencyDictionaryStorage(uow);
                return currencyDictionaryStorage.GetCurrencies();
            }
        }

        public virtual void SaveCurrencyTable(ICollection<CurrencyExchangeRate> currencies, DateTime date)
        {
            // Null or empty input returns before any unit of work is opened, and the currency list
            // is not rebuilt.
            if (currencies == null || !currencies.Any()) return;

            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var currencyExchangeRateStorage = new CurrencyExchangeRateStorage(uow);
                // The source of the first rate is used for the whole list, so a caller passes
                // rates from one source per call.
                currencyExchangeRateStorage.AddOrUpdate(currencies.ToList(), date, currencies.First().ExchangeRateSource);
                uow.Commit();
            }

            // A new collection instance is assigned. Anything bound to the previous instance keeps
            // seeing the old contents.
            CurrencyDictionary = new BindableCollection<CurrencyCode>(GetCurrencyDictionary());
        }

        private CurrencyExchangeRate CreatePlnExchangeRate(DateTime date)
        {
            return new CurrencyExchangeRate
            {
                Currency = PLN,
                CurrencyDate = date,
                CurrencyCodeString = "PLN",
                StoredCurrencyRate = 1.0M
            };
        }
    }
}
