/*
 * Chooses the exchange-rate downloader for a source: Ecb gets EcbExchangeRateDownloader and every
 * other value gets NbpExchangeRateDownloader. Each call builds a new file downloader, so two
 * downloaders never share a pending request.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Currencies
{
    public class ExchangeRateDownloaderFactory
    {
        public static IExchangeRateDownloader CreateDownloader(CurrencyExchangeRateSourceType exchangeRateSource, IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            var fileDownloader = new ExchangeRatesFileDownloader();
            if (exchangeRateSource == CurrencyExchangeRateSourceType.Ecb)
            {
                return new EcbExchangeRateDownloader(unitOfWorkFactory, modelCreator, fileDownloader);
            }

            return new NbpExchangeRateDownloader(unitOfWorkFactory, modelCreator, fileDownloader);
        }
    }
}
