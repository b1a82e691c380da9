/*
 * Country lookups over the stored countries, with the Europe pseudo-country kept out of the list
 * and exposed only through its own property. Values reloads from storage on each access, while
 * name and code searches use a snapshot taken on first use and id lookups go through the base id
 * map. Homeland and Europe are each fetched once and cached. Each storage read opens its own unit
 * of work for the current thread.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Storage;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Dictionaries
{
    public class CountriesDictionary : DictionaryBase<Country>, ICountriesDictionary
    {
        /// <summary>
        /// Snapshot from the first name or code search; later storage changes are not seen by these
        /// searches.
        /// </summary>
        private List<Country> _loadedValues;
        private Country _homeland;
        private Country _europe;

        public CountriesDictionary(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        protected override IObservableCollection<Country> GetStorageValue()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var countriesDictionaryStorage = new CountriesDictionaryStorage(unitOfWork);
                // Dropping the Europe code keeps it out of every list and lookup here except the
                // Europe property.
                return new BindableCollection<Country>(countriesDictionaryStorage.GetCountries().Where(x => x.NationId != NationalityCodesConverter.EuropeCountryCode));
            }
        }

        /// <summary>
        /// Asks storage for the country holding the minimal configuration for similarCountry's
        /// code; similarCountry must not be null.
        /// </summary>
        public Country FindCountryWithMinimalConfiguration(Country similarCountry)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var countriesDictionaryStorage = new CountriesDictionaryStorage(unitOfWork);
                return countriesDictionaryStorage.FindCountryWithMinimalConfiguration(similarCountry.Code);
            }
        }

        /// <summary>
        /// Case-insensitive match through ToLower on both sides, so "polska" finds "Polska"; a null
        /// or unmatched name gives the homeland only when nullAsHomeland is set, otherwise null.
        /// </summary>
        public Country FindCountryByName(string countryName, bool nullAsHomeland = false)
        {
            if (countryName == null)
            {
                return nullAsHomeland ? Homeland : null;
            }

            var foundCountry = GetLoadedCountries().FirstOrDefault(c => c.Name.ToLower() == countryName.ToLower());
            if (foundCountry == null && nullAsHomeland)
            {
                foundCountry = Homeland;
            }

            return foundCountry;
        }

        /// <summary>
        /// As a rate country, the found country is replaced by the one holding its minimal rates.
        /// </summary>
        public Country FindCountryByName(string countryName, bool nullAsHomeland = false, bool asRateCountry = false)
        {
            var country = FindCountryByName(countryName, nullAsHomeland);
            // A null result skips the rate lookup; a homeland fallback is itself mapped to its
            // minimal-rate country.
            return asRateCountry && country != null ? FindCountryWithMinimalConfiguration(country) : country;
        }

        public Country Homeland => GetHomeland();

        public Country Europe
        {
            get
            {
                // Cached only when storage returns a country; a null result is queried again on
                // the next access.
                if (_europe == null)
                {
                    using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                    {
                        var countriesDictionaryStorage = new CountriesDictionaryStorage(unitOfWork);
                        _europe = countriesDictionaryStorage.GetEurope();
                    }
                }

                return _europe;
            }
        }

        public Country GetCountryByCode(int nationCode)
        {
            // First country in the snapshot with that nation id, or null when none matches.
            return GetLoadedCountries().FirstOrDefault(x => x.NationId == nationCode);
        }

        public Country GetCountryById(int countryId)
        {
            // Ids of zero or below give null without a lookup; an unknown positive id throws from
            // the base lookup.
            return countryId <= 0 ? null : GetObjectFromDictionary(countryId);
        }

        private Country GetHomeland()
        {
            // Same caching rule as Europe: a null from storage is retried on the next call.
            if (_homeland == null)
            {
                using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var countriesDictionaryStorage = new CountriesDictionaryStorage(unitOfWork);
                    _homeland = countriesDictionaryStorage.GetHomeland();
                }
            }

            return _homeland;
        }

        private List<Country> GetLoadedCountries()
        {
            if (_loadedValues == null)
            {
                // Values goes to storage, so only the first call pays for the load.
                _loadedValues = Values.ToList();
            }

            return _loadedValues;
        }
    }
}
