/*
 * Keeps exchange rates per date in memory on top of CurrencyTable, and classifies a single
 * currency or a whole table as missing, retrieved or added manually. The first request for a date
 * loads that date's rates, including the appended PLN row, and later requests reuse them. The
 * downloader calls RefreshCache after saving new rates so that the next request reads them again.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Models.Currencies
{
    public class CurrencyTableCache : ICurrencyTableCache
    {
        /// <summary>
        /// Keyed by the exact DateTime value. Two values that differ only in time of day are cached
        /// separately.
        /// </summary>
        private readonly Dictionary<DateTime, IList<CurrencyExchangeRate>> _currencyExchangeRates;
        private readonly CurrencyTable _currencyTable;
        public CurrencyCode Pln => _currencyTable.PLN;

        public CurrencyTableCache(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _currencyExchangeRates = new Dictionary<DateTime, IList<CurrencyExchangeRate>>();
            _currencyTable = new CurrencyTable(unitOfWorkFactory);
        }

        public void RefreshCache(DateTime date)
        {
            // Every date is cleared, not only the given one.
            _currencyExchangeRates.Clear();
        }

        public CurrencyAvailableStatus IsCurrencyRateAvailable(DateTime date, CurrencyCode currency)
        {
            if (currency == null)
            {
                // A null currency counts as retrieved and never reaches storage.
                return CurrencyAvailableStatus.Retrieved;
            }

            var exchangeRateForCurrency = GetExchangeRateForCurrency(date, currency);

            if (exchangeRateForCurrency == null)
                return CurrencyAvailableStatus.Missing;

            return exchangeRateForCurrency.AddedManually == false
                ? CurrencyAvailableStatus.Retrieved
                : CurrencyAvailableStatus.AddedManually;
        }

        public CurrencyAvailableStatus IsCurrencyTableAvailable(DateTime date)
        {
            // The synthetic PLN row is left out. Otherwise a date with no stored table would still
            // look non-empty.
            var exchangeRatesForDate = GetExchangeRatesForDate(date).Where(x => !_currencyTable.PLN.Equals(x.Currency)).ToList();
            if (exchangeRatesForDate.Any() == false)
            {
                return CurrencyAvailableStatus.Missing;
            }

            // A single manually added rate marks the whole table as added manually.
            if (exchangeRatesForDate.Any(x => x.AddedManually))
                return CurrencyAvailableStatus.AddedManually;

            return CurrencyAvailableStatus.Retrieved;
        }

        public CurrencyExchangeRate GetExchangeRateForCurrency(DateTime date, CurrencyCode currency)
        {
            return currency == null
                ? new CurrencyExchangeRate()
                : GetExchangeRatesForDate(date).FirstOrDefault(x => x.Currency.Id == currency.Id);
        }

        private IList<CurrencyExchangeRate> GetExchangeRatesForDate(DateTime date)
        {
            if (_currencyExchangeRates.TryGetValue(date, out var exchangeRates))
            {
                return exchangeRates;
            }

            var result = _currencyTable.GetCurrencies(date).ToList();
            _currencyExchangeRates[date] = result;

            return result;
        }
    }
}
