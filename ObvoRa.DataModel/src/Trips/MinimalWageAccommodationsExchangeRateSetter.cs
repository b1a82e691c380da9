/*
 * Sets the exchange rate on a trip accommodation. A missing or PLN currency gets 1, and a currency
 * equal to the supplied quarterly currency gets the quarterly rate. Any other currency gets the
 * rate for the first working day before the accommodation date. That lookup reads the currency
 * table cache and, if the day's table is reported Missing, runs FetchSingleExchangeRate with the
 * NBP downloader and then reads the same cache again. Every path that ends without a rate value
 * throws ExchangeRateMissingException rather than leaving the old rate in place.
 */
using System;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Converters.Currencies;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Exceptions.Currency;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Trips
{
	public class MinimalWageAccommodationsExchangeRateSetter
	{
		private readonly IUnitOfWorkFactory _unitOfWorkFactory;
		private readonly IModelCreator _modelCreator;
		private readonly CurrencyDictionary _currencyDictionary;
		private readonly CurrencyTableCache _currencyTableCache;

		public MinimalWageAccommodationsExchangeRateSetter(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, CurrencyDictionary currencyDictionary)
		{
			_unitOfWorkFactory = unitOfWorkFactory;
			_modelCreator = modelCreator;
			_currencyDictionary = currencyDictionary;
			// Created once per setter and reused by every lookup this instance makes.
			_currencyTableCache = _modelCreator.Create<CurrencyTableCache>();
		}

		public void SetExchangeRate(TripAccommodation tripAccommodation, CurrencyCode quaterExchangeRateCurrency, decimal quaterExchangeRate)
		{
			decimal exchangeRate = quaterExchangeRate;
			// A null currency is handled like PLN, so the null checks further down only matter for
			// non-PLN currencies.
			if (tripAccommodation.Currency == null || tripAccommodation.Currency.Equals(_currencyDictionary.PLN))
			{
				exchangeRate = 1.0m;
			}
			else if (!tripAccommodation.Currency.Equals(quaterExchangeRateCurrency))
			{
				exchangeRate = GetNotQuaterExchangeRate(tripAccommodation);
			}
			tripAccommodation.ExchangeRate = exchangeRate;
		}

		private decimal GetNotQuaterExchangeRate(TripAccommodation tripAccommodation)
		{
			var currencyConverter = new CurrencyConverter();
			var holidays = HolidayChecker.GetInstance(_unitOfWorkFactory);
			// Currencies marked not exchangeable pass Wednesday to the working-day search;
			// exchangeable currencies pass no day.
			var previousWoringDay = holidays.FindFirstPreviousWorkingDayFromDate(tripAccommodation.Date,
				tripAccommodation.Currency != null && !tripAccommodation.Currency.IsExchangeable
					? DayOfWeek.Wednesday
					: (DayOfWeek?)null);

			// Any status other than Missing reads the cache directly; a table that lacks this
			// currency still ends in the exception below.
			if (_currencyTableCache.IsCurrencyTableAvailable(previousWoringDay) != CurrencyAvailableStatus.Missing)
			{
				var accommodationExchangeRate = currencyConverter.GetExchangeRateConverter(_currencyTableCache.GetExchangeRateForCurrency(previousWoringDay, tripAccommodation.Currency));
				var exchangeRate = accommodationExchangeRate.ExchangeRate;
				if (!exchangeRate.HasValue)
				{
					throw new ExchangeRateMissingException(tripAccommodation.Currency, previousWoringDay);
				}

				return exchangeRate.Value;
			}

			var exchangeRateDownloader = new ExchangeRatesFileDownloader();
			var singleExchangeRateModel = new FetchSingleExchangeRate(new NbpExchangeRateDownloader(_unitOfWorkFactory, _modelCreator, exchangeRateDownloader), previousWoringDay);
			singleExchangeRateModel.DoWork();

			// A non-empty report message from the download is treated as failure before the cache
			// is consulted.
			if (!string.IsNullOrEmpty(singleExchangeRateModel.ReportMessage.Message))
			{
				throw new ExchangeRateMissingException(tripAccommodation.Currency, previousWoringDay);
			}

			// Re-reads the cache after the download for the same day and currency.
			var accommodationExchangeRateForDay = currencyConverter.GetExchangeRateConverter(_currencyTableCache.GetExchangeRateForCurrency(previousWoringDay, tripAccommodation.Currency));
			var accommodationExchangeRateFromDay = accommodationExchangeRateForDay.ExchangeRate;
			if (!accommodationExchangeRateFromDay.HasValue)
			{
				throw new ExchangeRateMissingException(tripAccommodation.Currency, previousWoringDay);
			}

			return accommodationExchangeRateFromDay.Value;
		}
	}
}
