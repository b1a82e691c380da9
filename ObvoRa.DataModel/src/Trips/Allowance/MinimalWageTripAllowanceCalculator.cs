/*
 * Sets the allowance for one trip part and converts it into the homeland currency.
 * CalculateAllowance sets the part size from the part's duration, gets the foreign amount from
 * TripAllowanceCalculator and takes the currency from the first rate. Parts in PLN, or with no
 * currency, keep the amount at a 1:1 rate. Otherwise the caller's quarter rate is used when its
 * currency matches. If not, GetNotQuaterExchangeRate reads the rate for the previous working day
 * from the shared CurrencyTableCache, and downloads the table first if the cache lacks it.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Converters.Currencies;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Exceptions.Currency;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Models;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Trips.Allowance
{
	// ReSharper disable once ClassNeverInstantiated.Global
	public class MinimalWageTripAllowanceCalculator
	{
		private readonly IUnitOfWorkFactory _unitOfWorkFactory;
		private readonly IModelCreator _modelCreator;
		private readonly TripAllowanceCalculator _allowanceCalculator;
		private readonly CurrencyDictionary _currencyDictionary;

		/// <summary>
		/// Created once per calculator, so every rate lookup made by this instance reads and fills
		/// the same cache.
		/// </summary>
		private readonly CurrencyTableCache _currencyTableCache;

		public MinimalWageTripAllowanceCalculator([NotNull] IUnitOfWorkFactory unitOfWorkFactory, [NotNull] IModelCreator modelCreator, [NotNull] CurrencyDictionary currencyDictionary)
		{
			_unitOfWorkFactory = unitOfWorkFactory;
			_modelCreator = modelCreator;
			_allowanceCalculator = new TripAllowanceCalculator();
			_currencyDictionary = currencyDictionary;
			_currencyTableCache = _modelCreator.Create<CurrencyTableCache>();
		}

		public void CalculateAllowance([NotNull] TripPart tripPart, [CanBeNull] DataModel.Containers.Dictionaries.CurrencyCode quaterExchangeRateCurrency, decimal quaterExchangeRate)
		{
			// The size is the duration rounded to whole hours over 24; for example 30.2 hours
			// becomes 30/24, which the allowance calculator turns into 1.25 days.
			tripPart.PartSize = new TripFactor()
			{
				FactorNumeratorPart = (int)Math.Round(tripPart.PartDuration.TotalHours),
				FactorDenominatorPart = 24
			};
			var currencyConverter = new CurrencyConverter();
			tripPart.Amount = _allowanceCalculator.CalculateAllowance(tripPart, tripPart.PartSize);
			// First() throws if the part has no rates, so PartRates must hold at least one rate.
			tripPart.AmountCurrency = tripPart.PartRates.First().Currency;

			// allowance in PLN - exchange rate 1:1
			if (_currencyDictionary.PLN.Equals(tripPart.AmountCurrency) || tripPart.AmountCurrency == null)
			{
				tripPart.HomelandCurrencyRate = tripPart.Amount;
				tripPart.ExchangeRate = 1.0m;
				tripPart.ExchangeRateTableNumber = string.Empty;
				return;
			}

			// The quarter rate is used only when the amount's currency equals
			// quaterExchangeRateCurrency; a null quarter currency never matches, so a per-day rate
			// is looked up instead.
			var exchangeRate = quaterExchangeRate;

			// not in PLN - find exchange rate with previous working day of part date or the quater exchange rate
			if (!tripPart.AmountCurrency.Equals(quaterExchangeRateCurrency))
				exchangeRate = GetNotQuaterExchangeRate(tripPart);
			// The exchange rate and table number come from the conversion result rather than from
			// exchangeRate directly.
			var amountWithExchangeRate = currencyConverter.ConvertCurrency(tripPart.Amount, exchangeRate);
			tripPart.HomelandCurrencyRate = amountWithExchangeRate.Amount;
			tripPart.ExchangeRate = amountWithExchangeRate.ExchangeRate;
			tripPart.ExchangeRateTableNumber = amountWithExchangeRate.ExchangeRateTableNumber;
		}

		private decimal GetNotQuaterExchangeRate(TripPart tripPart)
		{
			var currencyConverter = new CurrencyConverter();
			var holidayChecker = HolidayChecker.GetInstance(_unitOfWorkFactory);

			var currentDate = tripPart.PartDate.Date;
			// For a currency marked as not exchangeable, Wednesday is passed to the working-day
			// search; for other currencies the argument is null.
			var previousWorkingDay = holidayChecker.FindFirstPreviousWorkingDayFromDate(currentDate, tripPart.AmountCurrency != null && !tripPart.AmountCurrency.IsExchangeable ? DayOfWeek.Wednesday : (DayOfWeek?)null);

			// Any status other than Missing counts as usable, yet the rate itself can still be
			// absent, which throws below.
			if (_currencyTableCache.IsCurrencyTableAvailable(previousWorkingDay) != CurrencyAvailableStatus.Missing)
			{
				var converter = currencyConverter.GetExchangeRateConverter(_currencyTableCache.GetExchangeRateForCurrency(previousWorkingDay, tripPart.AmountCurrency));
				var exchangeRate = converter.ExchangeRate;
				if (!exchangeRate.HasValue)
					throw new ExchangeRateMissingException(tripPart.AmountCurrency, previousWorkingDay);
				return exchangeRate.Value;
			}
			
			// we do not have the currency table for this date, we have to download it
			var fileDonwloader = new ExchangeRatesFileDownloader();
			// The downloader fetches the table for previousWorkingDay only; a non-empty report
			// message is treated as a failed download.
			var findDateTask = new FetchSingleExchangeRate(new NbpExchangeRateDownloader(_unitOfWorkFactory, _modelCreator, fileDonwloader), previousWorkingDay);
			findDateTask.DoWork();

			// cannot download file with exchange rates
			if (!string.IsNullOrEmpty(findDateTask.ReportMessage.Message))
				throw new ExchangeRateMissingException(tripPart.AmountCurrency, previousWorkingDay);

			// This reads the same cache again, so it only finds a rate if the download made that
			// date's table available there.
			var nextConverter = currencyConverter.GetExchangeRateConverter(_currencyTableCache.GetExchangeRateForCurrency(previousWorkingDay, tripPart.AmountCurrency));
			var nextExchangeRate = nextConverter.ExchangeRate;
			if (!nextExchangeRate.HasValue)
				throw new ExchangeRateMissingException(tripPart.AmountCurrency, previousWorkingDay);
			return nextExchangeRate.Value;
		}
	}
}
