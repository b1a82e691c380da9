/*
 * Loads the country list from the countries dictionary storage the first time Countries is read
 * and keeps it cached. RefreshModel reloads it only if it has already been loaded.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models
{
    public class CountriesModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private List<Country> _loadeCountries;
        
        public CountriesModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            this._unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<Country> Countries
        {
            get
            {
                // Callers get the cached list instance itself, so any changes they make to it last
                // until the next refresh.
                if (this._loadeCountries == null)
                {
                    this._loadeCountries = this.GetCountries();
                }

                return this._loadeCountries;
            }
        }

        public void RefreshModel()
        {
            // Nothing has been loaded yet, so there is nothing to refresh; the next read of
            // Countries loads fresh data anyway.
            if (this._loadeCountries == null)
            {
                return;
            }

            this._loadeCountries = this.GetCountries();
        }

        private List<Country> GetCountries()
        {
            using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var countriesDictionaryStorage = new CountriesDictionaryStorage(connection);

                // ToList runs inside the using block, so the result is fully read before the
                // connection is disposed.
                return countriesDictionaryStorage.GetCountries().ToList();
            }
        }
    }
}
