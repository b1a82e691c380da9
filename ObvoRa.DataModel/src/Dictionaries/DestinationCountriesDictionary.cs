/*
 * Country lookups for destinations: the stored countries without the Europe pseudo-country, plus a
 * synthetic many-countries entry appended in memory. Name searches use a snapshot of Values taken
 * on first use, code lookups query storage on every call, and id lookups go through the base id
 * map. Homeland and Europe are fetched once and cached.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Storage;
using ObvoRa.Localization.Properties;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Dictionaries
{
    public class DestinationCountriesDictionary : DictionaryBase<Country>, ICountriesDictionary
    {
        /// <summary>
        /// Built once per instance, so every Values result and ManyDestinationCountry share the
        /// same object and reference comparisons hold within one instance.
        /// </summary>
        private readonly Country _manyDestinationCountry;
        private Country _homeland;
        private Country _europe;

        private List<Country> _loadedCountries;

        public DestinationCountriesDictionary(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            // Id 0 keeps this entry out of reach of GetCountryById, which returns null for ids of
            // zero or below.
            _manyDestinationCountry = new ManyDestinationCountries
            {
                Currency = null,
                Homeland = false,
                Id = 0,
                Name = Resources.ManyDestinationCountries
            };
        }

        protected override IObservableCollection<Country> GetStorageValue()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var countriesDictionaryStorage = new CountriesDictionaryStorage(unitOfWork);

                var result = countriesDictionaryStorage.GetCountries().Where(x => x.NationId != NationalityCodesConverter.EuropeCountryCode).ToList();

                // Appended last, so it follows all stored countries in any bound list.
                result.Add(_manyDestinationCountry);

                return new BindableCollection<Country>(result);
            }
        }

        /// <summary>
        /// Entries with a null or empty name are skipped; the synthetic entry is found by its
        /// localized name, compared case-insensitively.
        /// </summary>
        public Country FindCountryByName(string countryName, bool nullAsHomeland = false)
        {
            if (countryName == null)
            {
                return nullAsHomeland ? Homeland : null;
            }

            // Snapshot from the first call; later storage changes are not seen by name searches.
            if (_loadedCountries == null)
            {
                _loadedCountries = Values.ToList();
            }

            var foundCountry = _loadedCountries.FirstOrDefault(c => !string.IsNullOrEmpty(c.Name) && c.Name.ToLower() == countryName.ToLower());
            if (foundCountry == null && nullAsHomeland)
            {
                foundCountry = Homeland;
            }

            return foundCountry;
        }

        /// <summary>
        /// Unlike name searches this reads storage each time, so the synthetic entry is never
        /// returned here.
        /// </summary>
        public Country GetCountryByCode(int nationCode)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var countriesDictionaryStorage = new CountriesDictionaryStorage(unitOfWork);
                return countriesDictionaryStorage.GetCountryByCode(nationCode);
            }
        }

        public Country GetCountryById(int countryId)
        {
            // Ids of zero or below give null, which includes the synthetic entry's id; an unknown
            // positive id throws.
            return countryId <= 0 ? null : GetObjectFromDictionary(countryId);
        }

        public Country Homeland => GetHomeland();

        public Country Europe
        {
            get
            {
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

        public Country ManyDestinationCountry => _manyDestinationCountry;

        private Country GetHomeland()
        {
            // A null from storage is not cached and is queried again next time.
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
    }
}
