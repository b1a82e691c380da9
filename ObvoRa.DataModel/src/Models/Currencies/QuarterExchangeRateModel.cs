/*
 * Supplies quarterly QuarterWge exchange rates for a currency, taking each rate stored for the
 * first day of the quarter. Storage is read once per currency and quarter, and the result is
 * cached even when it is null. There are two caches: one for exact rates and one for the nearest
 * stored rate, which is used only when AllowOutOfDateExchangeRates is set.
 * CheckQuarterExchangeRateForDates uses the exact cache with EUR to decide whether a list of dates
 * can be converted.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Exceptions.Currency;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Currencies
{
    public class QuarterExchangeRateModel : IQuarterExchangeRateModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly CurrencyDictionary _currencyDictionary;
        private readonly Dictionary<CurrencyCode, Dictionary<DateTime, decimal?>> _quarterExchangeRates = new Dictionary<CurrencyCode, Dictionary<DateTime, decimal?>>();
        private readonly Dictionary<CurrencyCode, Dictionary<DateTime, decimal?>> _nearestQuarterExchangeRates = new Dictionary<CurrencyCode, Dictionary<DateTime, decimal?>>();

        public QuarterExchangeRateModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _currencyDictionary = new CurrencyDictionary(unitOfWorkFactory);
        }

        public bool AllowOutOfDateExchangeRates { get; set; }

        public decimal GetQuarterExchangeRate(DateTime dayInQuarter, CurrencyCode currency)
        {
            // A null currency or PLN converts at 1 without touching storage.
            if (currency == null || currency.Code == "PLN")
            {
                return 1.0m;
            }

            // Example: May gives (5 + 2) / 3 = 2, so the quarter starts in month (2 - 1) * 3 + 1 =
            // 4, April 1. December gives 14 / 3 = 4, so its quarter starts October 1.
            var quarter = (dayInQuarter.Month + 2) / 3;
            var quarterFirstDay = new DateTime(dayInQuarter.Year, (quarter - 1) * 3 + 1, 1);

            var exchangeRate = LoadQuarterExchangeRate(quarterFirstDay, currency);
            if (exchangeRate == null)
            {
                // Without the flag, a missing exact rate fails at once. With it, the nearest
                // stored rate is tried, and the same exception follows if that is null too.
                if (!AllowOutOfDateExchangeRates)
                {
                    throw new QuarterWgeExchangeRateMissingException();
                }

                exchangeRate = LoadQuarterNearestExchangeRate(quarterFirstDay, currency);
            }
            
            if (exchangeRate == null)
            {
                throw new QuarterWgeExchangeRateMissingException();
            }

            return exchangeRate.Value;
        }

        public bool CheckQuarterExchangeRateForDates(List<DateTime> dates)
        {
            // When no country configuration asks for calculated amounts, no rates are needed and
            // any list passes. An empty list passes in either case.
            if (!IsAnyCalculateForeignAmountsSet())
            {
                return true;
            }

            // Tracks whether the previous date in the list had a rate, so a missing quarter is
            // accepted only straight after a date that has one. Example: with rates only for Q1,
            // the dates Q1, Q2 give true, while Q2 alone, or Q1, Q2, Q3, give false.
            bool olderDaysExists = false;
            foreach (var date in dates)
            {
                var firstDay = GetQuarterFirstDay(date);
                var exchangeRate = LoadQuarterExchangeRate(firstDay, _currencyDictionary.EUR);
                if (exchangeRate == null && !olderDaysExists)
                {
                    return false;
                }

                olderDaysExists = exchangeRate != null;
            }

            return true;
        }

        private bool IsAnyCalculateForeignAmountsSet()
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new MinimalCountryRateConfigurationStorage(unitOfWork);
                return storage.IsAnyCalculateAmountsSet();
            }
        }

        private decimal? LoadQuarterExchangeRate(DateTime quarterFirstDay, CurrencyCode currency)
        {
            // Null results are stored too, so a missing rate is not asked for again while this
            // instance lives.
            if (!_quarterExchangeRates.ContainsKey(currency))
            {
                _quarterExchangeRates[currency] = new Dictionary<DateTime, decimal?>();
            }

            if (!_quarterExchangeRates[currency].ContainsKey(quarterFirstDay))
            {
                using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var currencyExchangeRateStorage = new CurrencyExchangeRateStorage(unitOfWork);
                    _quarterExchangeRates[currency][quarterFirstDay] = currencyExchangeRateStorage.GetValueForCurrency(quarterFirstDay, DataAccess.Entities.CurrencyExchangeRateSourceType.QuarterWge, currency);
                }
            }

            return _quarterExchangeRates[currency][quarterFirstDay];
        }

        private decimal? LoadQuarterNearestExchangeRate(DateTime quarterFirstDay, CurrencyCode currency)
        {
            if (!_nearestQuarterExchangeRates.ContainsKey(currency))
            {
                _nearestQuarterExchangeRates[currency] = new Dictionary<DateTime, decimal?>();
            }

            if (!_nearestQuarterExchangeRates[currency].ContainsKey(quarterFirstDay))
            {
                using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var currencyExchangeRateStorage = new CurrencyExchangeRateStorage(unitOfWork);
                    _nearestQuarterExchangeRates[currency][quarterFirstDay] = currencyExchangeRateStorage.GetNearestValueForCurrency(quarterFirstDay, DataAccess.Entities.CurrencyExchangeRateSourceType.QuarterWge, currency);
                }
            }

            return _nearestQuarterExchangeRates[currency][quarterFirstDay];
        }

        private DateTime GetQuarterFirstDay(DateTime dayInQuarter)
        {
            var quarter = (dayInQuarter.Month + 2) / 3;
            return new DateTime(dayInQuarter.Year, (quarter - 1) * 3 + 1, 1);
        }
    }
}
