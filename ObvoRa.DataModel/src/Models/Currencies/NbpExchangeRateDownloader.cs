/*
 * Downloads the exchange rate tables for one day and saves them. It finds a file name in a
 * directory listing, downloads that XML, and keeps only the positions whose currency code is known
 * to the local currency dictionary. Table A always runs, and table B runs only when configuration
 * enables it. Each table is saved through CurrencyTable before the shared cache is cleared. The
 * currency dictionary must be loaded into _loadedCurrencies before parsing, which DownloadRates
 * does first. Dispose cancels any download in progress.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Exceptions.Currency;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace ObvoRa.DataModel.Models.Currencies
{
    public class NbpExchangeRateDownloader : IExchangeRateDownloader, IDisposable
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly CurrencyTable _currencyTable;
        private readonly ICurrencyTableCache _currencyTableCache;
        private readonly IExchangeRatesFileDownloader _fileDownloader;
        private readonly NbpExchangeRatesFolderUrlConfiguration _nbpDirUrl;
        private readonly NbpExchangeRateUrlConfiguration _nbpUrl;
        /// <summary>
        /// These strings are the XML element names that FetchDataFromXml looks up.
        /// </summary>
        private const string PublicationDateTag = "data_publikacji";
        private const string TableNumberTag = "numer_tabeli";
        private const string POSITION = "pozycja";
        private const string TableAPrefix = "a";
        private const string TableBPrefix = "b";
        /// <summary>
        /// Filled by LoadCurrencies at the start of each DownloadRates call.
        /// GetCurrencyDictionaryValue reads it.
        /// </summary>
        private Dictionary<String, CurrencyCode> _loadedCurrencies;

        public log4net.ILog Logger { get; set; }

        public NbpExchangeRateDownloader(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, IExchangeRatesFileDownloader fileDownloader)
        {
            Logger = log4net.LogManager.GetLogger(GetType());
            _unitOfWorkFactory = unitOfWorkFactory;
            _currencyTable = modelCreator.Create<CurrencyTable>();
            _currencyTableCache = modelCreator.Create<CurrencyTableCache>();
            _fileDownloader = fileDownloader;
            _modelCreator = modelCreator;
            _nbpDirUrl = modelCreator.Create<NbpExchangeRatesFolderUrlConfiguration, ConfigurationName>();
            _nbpUrl = modelCreator.Create<NbpExchangeRateUrlConfiguration, ConfigurationName>();
        }

        public void DownloadRates(DateTime date)
        {
            try
            {
                // Must come first, because parsing filters positions against this dictionary.
                _loadedCurrencies = LoadCurrencies();

                var rates = GetRatesFromTable(TableAPrefix, date);

                var useTableBRates = _modelCreator.Create<UseExchangeRatesTableBConfiguration, ConfigurationName>();
                if (useTableBRates.Value)
                {
                    rates.AddRange(GetRatesFromTable(TableBPrefix, date));
                }
                // Runs only after both tables are saved, so readers of the cache reload the new
                // rates.
                _currencyTableCache.RefreshCache(date);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // Logged and rethrown unchanged, so callers can still catch
                // CurrencyTableNotFoundException separately.
                throw;
            }
        }

        private List<CurrencyExchangeRate> GetRatesFromTable(string tablePrefix, DateTime date)
        {
            var archiveUrl = string.Empty;
            // For a past year, the listing for that year is tried first. A failure there only logs
            // and falls through to the listing without a year.
            if (date.Year < DateTime.Now.Year)
            {
                archiveUrl = TryGetAddressFromArchive(date, tablePrefix);
            }

            if (string.IsNullOrEmpty(archiveUrl))
            {
                // Formatting the directory URL with an empty string gives the listing without a
                // year.
                var archiveText = _fileDownloader.DownloadFile(string.Format(_nbpDirUrl.Value, string.Empty));
                archiveUrl = GetNbpFileName(date, tablePrefix, archiveText);
            }

            if (string.IsNullOrEmpty(archiveUrl))
            {
                if (tablePrefix == TableAPrefix)
                {
                    // Table A is required, and its absence is reported as a missing table. A
                    // missing table B just adds nothing.
                    throw new CurrencyTableNotFoundException();
                }

                return new List<CurrencyExchangeRate>();
            }

            var xml = _fileDownloader.DownloadFile(_nbpUrl.Value + archiveUrl);
            var currencyExchangeRates = FetchDataFromXml(xml, tablePrefix);

            // Saved before returning, so each table is stored on its own call to
            // SaveCurrencyTable.
            _currencyTable.SaveCurrencyTable(currencyExchangeRates, date);

            return currencyExchangeRates;
        }

        private string TryGetAddressFromArchive(DateTime date, string tablePrefix)
        {
            try
            {
                var year = date.Year.ToString();
                var yearText = _fileDownloader.DownloadFile(string.Format(_nbpDirUrl.Value, year));
                return GetNbpFileName(date, tablePrefix, yearText);
            }
            catch (Exception e)
            {
                Logger.Error("Exchange rate downloading error for day " + date.ToString("yyyy-MM-dd"), e);
                return string.Empty;
            }
        }

        private List<CurrencyExchangeRate> FetchDataFromXml(string inputXml, string tablePrefix)
        {
            var xmlDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities that the
            // document references.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(inputXml);

            var xnList = xmlDoc.GetElementsByTagName(POSITION);
            var publicationDateList = xmlDoc.GetElementsByTagName(PublicationDateTag);
            // Table number and publication date come from the first matching element and apply to
            // every position.
            var tableNumber = xmlDoc.GetElementsByTagName(TableNumberTag)[0].FirstChild.Value;
            var publicationDate = Convert.ToDateTime(publicationDateList[0].FirstChild.Value);

            var result = new List<CurrencyExchangeRate>();
            foreach (XmlNode xn in xnList)
            {
                // Position children are read by index: 0 is the name, 1 the converter, 2 the code
                // and 3 the rate.
                var codeValue = xn.ChildNodes[2].FirstChild.Value;
                var currencyName = xn.ChildNodes[0].FirstChild.Value;

                var currencyDictionaryValue = GetCurrencyDictionaryValue(codeValue, currencyName, tablePrefix);
                if (currencyDictionaryValue == null)
                {
                    // Positions with codes that are not in the local dictionary are skipped
                    // silently.
                    continue;
                }

                var currencyExchangeRate = new CurrencyExchangeRate
                {
                    CurrencyName = xn.ChildNodes[0].FirstChild.Value,
                    TableNumber = tableNumber,
                    Converter = Convert.ToInt32(xn.ChildNodes[1].FirstChild.Value),
                    CurrencyCodeString = xn.ChildNodes[2].FirstChild.Value,
                    AddedManually = false,
                    Currency = currencyDictionaryValue,
                    StoredCurrencyRate = Convert.ToDecimal(xn.ChildNodes[3].FirstChild.Value, CultureInfo.GetCultureInfo("pl-PL")),
                    CurrencyDate = publicationDate
                };

                result.Add(currencyExchangeRate);
            }

            return result;
        }

        private Dictionary<String,CurrencyCode> LoadCurrencies()
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var currencyDictionaryStorage = new CurrencyDictionaryStorage(uow);
                // ToDictionary throws if two currencies share a code.
                return currencyDictionaryStorage.GetCurrencies().ToDictionary(x => x.Code);
            }
        }

        private CurrencyCode GetCurrencyDictionaryValue(String code, String name, String tablePrefix)
        {
            if(!_loadedCurrencies.ContainsKey(code))
            {
                return null;
            }

            return _loadedCurrencies[code];
        }

        public string GetNbpFileName(DateTime date, string tablePrefix, string text)
        {
            // The pattern is the table prefix, three digits, the letter z, then the six yyMMdd
            // digits of the date, matched case-insensitively. The first match plus ".xml" becomes
            // the file name, and no match gives an empty string.
            var regex = new Regex(tablePrefix + "[0-9]{3}z" + date.ToString("yyMMdd"), RegexOptions.IgnoreCase);
            var matches = regex.Matches(text);

            if (matches.Count > 0)
            {
                return matches[0] + ".xml";
            }
            return String.Empty;
        }

        public void Dispose()
        {
            _fileDownloader.CancelDownloading();
        }
    }
}
