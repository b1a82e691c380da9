/*
 * Resolves free-text country input against the destination-country dictionary, which is loaded
 * lazily on first use and cached for the helper's lifetime. GetCountryName normalises input to the
 * dictionary's name; IsCountryValid only reports whether any entry matches.
 */
#region

using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Dictionaries;

#endregion

namespace ObvoRa.DataModel.Helpers
{
    public class CountryHelper : ICountryHelper
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private List<Country> _countries;

        public CountryHelper(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        private List<Country> Countries
        {
            // Built once per helper, so dictionary changes made later are not seen until a new
            // CountryHelper is created.
            get { return _countries ?? (_countries = new DestinationCountriesDictionary(_unitOfWorkFactory).Values.ToList()); }
        }

        public string GetCountryName(string countryName)
        {
            if (countryName == null)
            {
                return string.Empty;
            }

            // Lower-cased before matching; surrounding whitespace is kept.
            var country = countryName.ToLower();

            var foundCountry = Countries.FirstOrDefault(c => c.IsMatchedWithPattern(country));
            if (foundCountry != null)
            {
                return foundCountry.Name;
            }
            // Unmatched input comes back unchanged rather than empty.
            return countryName;
        }

        public bool IsCountryValid(string country)
        {
            // Null, empty, or the placeholder literal in any letter case and with surrounding
            // spaces counts as invalid before the list is searched.
            if (string.IsNullOrEmpty(country) || country.ToLower().Trim() == "nieznany" )
            {
                return false;
            }

            country = country.ToLower();

            return Countries.Any(c => c.IsMatchedWithPattern(country));
        }
    }
}
