using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Models.Currencies
{
	public interface ICurrencyTable
	{
		/// <summary>
		/// return exchange rates for date or for closest date before this date
		/// </summary>
		IEnumerable<CurrencyExchangeRate> GetCurrencies(DateTime date);

		/// <summary>
		/// Find last exchange rates for current date
		/// </summary>
		IEnumerable<CurrencyExchangeRate> GetCurrencies();

		/// <summary>
		/// Stores all given rates under one date.
		/// </summary>
		void SaveCurrencyTable(ICollection<CurrencyExchangeRate> currencies, DateTime date);
	}

	/// <summary>
	/// Cached exchange rates with availability checks; RefreshCache loads the rates for a date.
	/// </summary>
	public interface ICurrencyTableCache
	{
		CurrencyCode Pln { get; }
		void RefreshCache(DateTime date);
		/// <summary>
		/// Check availability before calling GetExchangeRateForCurrency.
		/// </summary>
		DataModel.Storage.CurrencyAvailableStatus IsCurrencyRateAvailable(DateTime date, CurrencyCode currency);
		DataModel.Storage.CurrencyAvailableStatus IsCurrencyTableAvailable(DateTime date);

		CurrencyExchangeRate GetExchangeRateForCurrency(DateTime date, CurrencyCode currency);
	}
}
