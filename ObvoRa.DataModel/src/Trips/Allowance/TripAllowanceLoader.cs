/*
 * Loads trip allowance configurations per country and picks the one that applies on a given date.
 * LoadTripAllowanceForCountry keeps results in a dictionary keyed by country Id, so the storage is
 * read at most once per country for each loader instance. LoadMostProbablyAllowance then picks
 * from that cached list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Trips.Allowance
{
	// ReSharper disable once ClassNeverInstantiated.Global
	public class TripAllowanceLoader : ITripAllowanceLoader
	{
		/// <summary>
		/// Entries are never evicted or refreshed, so configuration changes made after the first
		/// load are not seen by this instance.
		/// </summary>
		private readonly Dictionary<int, IList<TripAllowanceConfiguration>> _loadedAllowancesForCountry;
		private readonly IUnitOfWorkFactory _unitOfWorkFactory;

		public TripAllowanceLoader([NotNull] IUnitOfWorkFactory unitOfWorkFactory)
		{
			_unitOfWorkFactory = unitOfWorkFactory;
			_loadedAllowancesForCountry = new Dictionary<int, IList<TripAllowanceConfiguration>>();
		}

		public IList<TripAllowanceConfiguration> LoadTripAllowanceForCountry([NotNull] Country country)
		{
			if (_loadedAllowancesForCountry.TryGetValue(country.Id, out var allowanceForCountry))
				return allowanceForCountry;

			// The connection is opened only when the cache misses and is disposed after the single
			// storage read.
			using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
			{
				var tripAllowanceStorage = new TripAllowanceStorage(unitOfWork);
				allowanceForCountry = tripAllowanceStorage.LoadForCountry(country);
				_loadedAllowancesForCountry[country.Id] = allowanceForCountry;
				return allowanceForCountry;
			}
		}

		[CanBeNull]
		public TripAllowanceConfiguration LoadMostProbablyAllowance([NotNull] Country country, DateTime date)
		{
			// The date is converted to local time before it is compared with DateFrom.
			var dateInLocal = date.ConvertToLocalTime();
			var tripAllowanceConfigurations = LoadTripAllowanceForCountry(country);
			// This takes the latest start date that is not after the date. With configurations
			// from 1 Jan and 1 Jul, a date of 5 Mar picks 1 Jan. Entries with no DateFrom fail the
			// >= test and are left out here.
			var allowance = tripAllowanceConfigurations.Where(x => dateInLocal >= x.DateFrom).OrderByDescending(t => t.DateFrom)
				.FirstOrDefault();
			if (allowance != null)
				return allowance;

			// allowance not found in date range - take the one without a start date
			return tripAllowanceConfigurations.FirstOrDefault(x => !x.DateFrom.HasValue);
		}
	}
}
