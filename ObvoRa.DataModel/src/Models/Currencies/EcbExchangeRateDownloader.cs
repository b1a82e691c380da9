/*
 * Downloads an exchange-rate XML file, finds the entry for a requested date and saves one euro
 * rate for that date in the currency table. DownloadRates picks one of two configured file URLs by
 * how old the date is. GetExchangeRatesXml downloads and parses each URL once and keeps the result
 * for the life of the instance. FetchDataFromXml walks from a Cube element to the date node and
 * then to its PLN child, whose rate attribute becomes the euro's stored rate. A missing file, date
 * or node ends in CurrencyTableNotFoundException, and Dispose cancels a download still running in
 * the file downloader.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Exceptions.Currency;
using ObvoRa.DataModel.Factories;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Currencies
{
    public class EcbExchangeRateDownloader : IExchangeRateDownloader, IDisposable
    {
        private const int RecentFileDaysCount = 85;

        private const string RateTagName = "rate";

        /// <summary>
        /// Parsed documents keyed by URL and never cleared, so later calls for dates in an already
        /// loaded file reuse it without downloading again.
        /// </summary>
        private readonly Dictionary<string, XmlDocument> _exchangeRateFileCache;

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private readonly IExchangeRatesFileDownloader _fileDownloader;

        private readonly EcbExchangeRatesFileUrlConfiguration _ecbFileUrl;
        private readonly EcbRecentExchangeRatesFileUrlConfiguration _ecbRecentFileUrl;

        private readonly CurrencyTable _currencyTable;
        
        public EcbExchangeRateDownloader(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, IExchangeRatesFileDownloader fileDownloader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _fileDownloader = fileDownloader;

            _currencyTable = modelCreator.Create<CurrencyTable>();

            _ecbFileUrl = modelCreator.Create<EcbExchangeRatesFileUrlConfiguration, Configurations.ConfigurationName>();
            _ecbRecentFileUrl = modelCreator.Create<EcbRecentExchangeRatesFileUrlConfiguration, Configurations.ConfigurationName>();
            _exchangeRateFileCache = new Dictionary<string, XmlDocument>();
        }

        public void DownloadRates(DateTime date)
        {
            var fileUrl = _ecbFileUrl.Value;
            // DateTime.Now includes the time of day, so the cutoff moves during the day. Example:
            // at noon on day 100 the cutoff is noon on day 15, so midnight of day 16 uses the
            // recent URL and midnight of day 15 uses the full one.
            if (date > DateTime.Now.AddDays(-RecentFileDaysCount))
            {
                fileUrl = _ecbRecentFileUrl.Value;
            }

            var ratesXml = GetExchangeRatesXml(fileUrl);
            var result = FetchDataFromXml(ratesXml, date);
            // Saving is reached only after the XML lookup succeeded, and the list it gets always
            // holds the single euro entry.
            _currencyTable.SaveCurrencyTable(result, date);
        }

        private XmlDocument GetExchangeRatesXml(string fileUrl)
        {
            if (_exchangeRateFileCache.ContainsKey(fileUrl))
            {
                return _exchangeRateFileCache[fileUrl];
            }

            // A null or empty body counts as a missing table, and exceptions from the downloader
            // propagate.
            var stringRates = _fileDownloader.DownloadFile(fileUrl);
            if (string.IsNullOrEmpty(stringRates))
            {
                throw new CurrencyTableNotFoundException();
            }

            var result = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the file
            // refers to.
            result.XmlResolver = null;
            result.LoadXml(stringRates);

            _exchangeRateFileCache[fileUrl] = result;
            return result;
        }

        private List<CurrencyExchangeRate> FetchDataFromXml(XmlDocument inputXml, DateTime date)
        {
            var root = inputXml.DocumentElement;
            if (root == null)
            {
                throw new CurrencyTableNotFoundException();
            }

            var currencyExchangeRateXmlNode = GetExchangeRateNodeForDate(date, root);

            if (currencyExchangeRateXmlNode == null || currencyExchangeRateXmlNode.Attributes == null)
            {
                throw new CurrencyTableNotFoundException();
            }

            // The PLN rate found for the date is stored as the euro's rate with Converter 1,
            // source Ecb and the requested date. The invariant culture makes the dot the decimal
            // separator whatever the machine's settings.
            return new List<CurrencyExchangeRate>
                {
                    new CurrencyExchangeRate
                        {
                            CurrencyName = Resources.EuroCurrencyName,
                            Converter = 1,
                            CurrencyCodeString = Resources.EuroCurrencySymbol,
                            AddedManually = false,
                            Currency = GetCurrencyDictionaryValue(Resources.EuroCurrencySymbol),
                            StoredCurrencyRate = Convert.ToDecimal(currencyExchangeRateXmlNode.Attributes[RateTagName].Value, System.Globalization.CultureInfo.InvariantCulture),
                            ExchangeRateSource = DataAccess.Entities.CurrencyExchangeRateSourceType.Ecb,
                            CurrencyDate = date
                        }
                };
        }

        private XmlNode GetExchangeRateNodeForDate(DateTime date, XmlNode root)
        {
            // If the first Cube child has no node for the date, null comes back at once without
            // looking at later Cube elements. A date node with no PLN child lets the loop go on to
            // the next Cube.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "Cube" )
                {
                    var currencyCube = GetDateNode(date, node);

                    if (currencyCube == null)
                    {
                        return null;
                    }

                    foreach (XmlNode currency in currencyCube.ChildNodes)
                    {
                        // Children without attributes, such as comments or text nodes, end the
                        // search with an exception instead of being skipped.
                        if (currency == null || currency.Attributes == null)
                        {
                            throw new CurrencyTableNotFoundException();
                        }

                        if (currency.Attributes["currency"].Value == "PLN")
                        {
                            return currency;
                        }
                    }
                }
            }

            return null;
        }

        private XmlNode GetDateNode(DateTime date, XmlNode root)
        {
            foreach (XmlNode currencyCube in root.ChildNodes)
            {
                // The time attribute is parsed with the current culture and compared with the date
                // part of the argument, and the first equal child wins.
                if (DateTime.Parse(currencyCube.Attributes["time"].Value) == date.Date )
                {
                    return currencyCube;
                }
            }

            return null;
        }

        private Containers.Dictionaries.CurrencyCode GetCurrencyDictionaryValue(string code)
        {
            // Opens a unit of work for each lookup. A code missing from the currency dictionary
            // raises a plain Exception with a localized message, not
            // CurrencyTableNotFoundException.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var currencyDictionaryStorage = new CurrencyDictionaryStorage(unitOfWork);
                var currecyCode = currencyDictionaryStorage.GetCurrencyFromCode(code);

                if (currecyCode == null)
                {
                    throw new Exception(Resources.EuroCurrencyNotFoundException);
                }

                return currecyCode;
            }
        }

        public void Dispose()
        {
            // Aborts the request the file downloader holds, if there is one, and leaves the cached
            // documents in place.
            _fileDownloader.CancelDownloading();
        }
    }
}
