/*
 * Disposable downloader that fetches exchange rates for a given date.
 */
using System;

namespace ObvoRa.DataModel.Models.Currencies
{

    public interface IExchangeRateDownloader : IDisposable
	{
		void DownloadRates(DateTime date);
	}
}
