/*
 * Caches, per country, the minimal rate configuration and whether one is set. It answers from two
 * separate dictionaries that fill on first request. Each miss opens its own unit of work on the
 * current thread and asks the storage class. RefreshModel drops both caches at once, so the next
 * query for any country goes back to storage.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Models.Configuration
{
    public class MinimalCountryRateConfigurationModel : IRefreshable, IMinimalCountryRateConfigurationModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Keyed by the Country instance, compared the way the dictionary compares it. A false
        /// answer is cached like a true one, so storage is not asked again until RefreshModel runs.
        /// </summary>
        private Dictionary<Country, bool> _existsConfigurationForCountryDictionary;
        private Dictionary<Country, MinimalCountryRateConfiguration> _configurationForCountryDictionary;

        public MinimalCountryRateConfigurationModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _existsConfigurationForCountryDictionary = new Dictionary<Country, bool>();
            _configurationForCountryDictionary = new Dictionary<Country, MinimalCountryRateConfiguration>();
        }

        public void RefreshModel()
        {
            // New dictionaries replace the old ones instead of clearing them. Every country
            // reloads lazily after this.
            _existsConfigurationForCountryDictionary = new Dictionary<Country, bool>();
            _configurationForCountryDictionary = new Dictionary<Country, MinimalCountryRateConfiguration>();
        }

        public MinimalCountryRateConfiguration GetMinimalRateConfiguration(Country country)
        {
            if (!_configurationForCountryDictionary.ContainsKey(country))
            {
                using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var storage = new MinimalCountryRateConfigurationStorage(uow);
                    // Whatever storage returns is stored as is, null included, and is returned on
                    // every later call for this country.
                    _configurationForCountryDictionary[country] = storage.LoadAllForeignRatesConfigurationForCountry(country);
                }
            }
            return _configurationForCountryDictionary[country];
        }

        public bool IsMinimalRateSetForCountry(Country country)
        {
            if (!_existsConfigurationForCountryDictionary.ContainsKey(country))
            {
                using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var storage = new MinimalCountryRateConfigurationStorage(uow);
                    _existsConfigurationForCountryDictionary[country] = storage.IsMinimalRateSetForCountry(country);
                }
            }
            return _existsConfigurationForCountryDictionary[country];
        }
    }
}
