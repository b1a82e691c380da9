/*
 * Declares the contract for the country dictionary: lookups return Country objects by homeland,
 * Europe, country code or nation code, and writes add, update or reconcile a whole list.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Service.Storage
{
    public interface ICountriesDictionaryStorage
    {
        IObservableCollection<Country> GetCountries();
        Country FindCountryWithMinimalConfiguration(string countryCode);
        Country GetHomeland();
        Country GetEurope();
        int GetHomelandId();
        void AddOrUpdate(Country country);
        void SaveChanges(List<Country> countries);
        Country GetCountryByCode(int nationCode);
        List<Country> GetCountriesByCode(List<int> nationCodes);
    }
}
