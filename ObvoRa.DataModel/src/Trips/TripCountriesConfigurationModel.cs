/*
 * Loads and caches the trip priority-country configuration. The constructor loads it at once, and
 * RefreshModel reloads it from TripCountriesConfigurationStorage on a connection for the current
 * thread. When storage returns null, a default is built from the countries dictionary on a
 * separate connection. Callers read the cached object through Configuration, so storage changes
 * appear only after RefreshModel runs again.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Trips
{
	public class TripCountriesConfigurationModel: IRefreshable
	{
		private readonly IUnitOfWorkFactory _unitOfWorkFactory;
		private TripCountriesConfiguration _configuration;

		public TripCountriesConfigurationModel(IUnitOfWorkFactory unitOfWorkFactory)
		{
			_unitOfWorkFactory = unitOfWorkFactory;
			// Loads eagerly, so constructing the model already queries storage.
			RefreshModel();
		}

		public TripCountriesConfiguration Configuration
		{
			get
			{
				if (_configuration == null)
					RefreshModel();

				return _configuration;
			}
		}

		public void RefreshModel()
		{
			using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
			{
				var tripCountriesConfigurationStorage = new TripCountriesConfigurationStorage(unitOfWork);
				// Falling back to the default means _configuration is non-null after every
				// refresh.
				_configuration = tripCountriesConfigurationStorage.Load() ?? GetDefaultConfiguration();
			}
		}

		/// <summary>
		/// Each slot takes the first dictionary country with the matching nation code, or an empty
		/// Country when none matches, so no slot is null even if the dictionary is empty.
		/// </summary>
		public TripCountriesConfiguration GetDefaultConfiguration()
		{
			var countries = LoadCountries();
			return new TripCountriesConfiguration
			{
				PriorityCountry1 = countries.FirstOrDefault(x => x.NationId == NationalityCodesConverter.PolandCountryCode) ?? new Country(),
				PriorityCountry2 = countries.FirstOrDefault(x => x.NationId == NationalityCodesConverter.GermanyCountryCode) ?? new Country(),
				PriorityCountry3 = countries.FirstOrDefault(x => x.NationId == NationalityCodesConverter.FranceCountryCode) ?? new Country(),
				PriorityCountry4 = countries.FirstOrDefault(x => x.NationId == NationalityCodesConverter.AustriaCountryCode) ?? new Country(),
				PriorityCountry5 = countries.FirstOrDefault(x => x.NationId == NationalityCodesConverter.BelgiumCountryCode) ?? new Country(),
				PriorityCountry6 = countries.FirstOrDefault(x => x.NationId == NationalityCodesConverter.CzechRepublicCountryCode) ?? new Country(),
				PriorityCountry7 = countries.FirstOrDefault(x => x.NationId == NationalityCodesConverter.UkraineCountryCode) ?? new Country(),
				PriorityCountry8 = countries.FirstOrDefault(x => x.NationId == NationalityCodesConverter.RussiaCountryCode) ?? new Country()
			};
		}

		private List<Country> LoadCountries()
		{
			using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
			{
				var countriesDictionaryStorage = new CountriesDictionaryStorage(unitOfWork);
				// Copying into a list enumerates the countries while the unit of work is still
				// open, before the using block disposes it.
				return new List<Country>(countriesDictionaryStorage.GetCountries());
			}
		}
	}
}
