/*
 * Loads, as one set, the configurations that have amount calculation set and indexes them by
 * country code. It answers whether a country has minimal amount calculation and from which date.
 * The set loads on the first query, and RefreshModel reloads it at once.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Models.Configuration
{
    public class MinimalPaymentForCountryModel : IMinimalPaymentForCountryModel
    {
        private Dictionary<string, MinimalCountryRateConfiguration> _countriesWithMinimalPayment;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public MinimalPaymentForCountryModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public void RefreshModel()
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new MinimalCountryRateConfigurationStorage(uow);
                var result = storage.GetConfigurationsWithCalculateAmountsSet();

                // The first ToDictionary throws on two configurations with the same country code.
                // The second copies the pairs into a new dictionary.
                _countriesWithMinimalPayment = result.ToDictionary(x => x.Country.Code).ToDictionary(x=>x.Key, x=>x.Value);
            }
        }

        public bool IsMinimalAmountCalculationEnabledForCountry(Country country)
        {
            if (_countriesWithMinimalPayment == null)
            {
                // A lazy first load. Later calls reuse the set until RefreshModel is called again.
                RefreshModel();
            }
            return _countriesWithMinimalPayment.ContainsKey(country.Code);
        }

        public DateTime? GetMinimalAmountCalculationStartDateForCountry(Country country)
        {
            if (_countriesWithMinimalPayment == null)
            {
                RefreshModel();
            }

            // Null both when the country has no entry and when its entry carries no start date.
            return _countriesWithMinimalPayment.ContainsKey(country.Code) ? _countriesWithMinimalPayment[country.Code].CalculationStartDate : null;
        }
    }
}
