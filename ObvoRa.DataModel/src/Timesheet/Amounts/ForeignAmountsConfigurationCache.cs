/*
 * Answers, per country, whether five contract-related additions (bonus, EU work addition,
 * overtime, duty and night work) are switched on in that country's minimal rate configuration,
 * reading each flag from the database once and keeping it in memory. Each query method checks its
 * own dictionary keyed by country Id. On a miss, it opens a unit of work for the current thread,
 * reads the flag from the first matching MinimalCountryRateConfigurations row, stores it and
 * returns it. Refresh empties every dictionary, so the next query for any country goes back to the
 * database.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Services;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class ForeignAmountsConfigurationCache : IForeignAmountsConfigurationCache
    {
        /// <summary>
        /// Each dictionary maps a country Id to one cached flag. An entry exists only after that
        /// flag has been read for the country, including when it was read as false.
        /// </summary>
        private readonly Dictionary<int, bool> _includeBonusFromContractForCountry;
        private readonly Dictionary<int, bool> _includeEuWorkAdditionForCountry;
        private readonly Dictionary<int, bool> _includeAdditionForOvertimeFromContract;
        private readonly Dictionary<int, bool> _includeDutyAdditionSet;
        private readonly Dictionary<int, bool> _includeNightWorkAdditionSet;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Every cache starts empty, so the first query for each country and flag always reaches
        /// the database; the factory is stored as given.
        /// </summary>
        public ForeignAmountsConfigurationCache([NotNull] IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;

            _includeEuWorkAdditionForCountry = new Dictionary<int, bool>();
            _includeBonusFromContractForCountry = new Dictionary<int, bool>();
            _includeAdditionForOvertimeFromContract = new Dictionary<int, bool>();
            _includeDutyAdditionSet = new Dictionary<int, bool>();
            _includeNightWorkAdditionSet = new Dictionary<int, bool>();
        }

        /// <summary>
        /// Drops every cached flag for all countries. Until this runs, changes to the stored
        /// configuration are not seen for countries that are already cached.
        /// </summary>
        public void Refresh()
        {
            _includeBonusFromContractForCountry.Clear();
            _includeEuWorkAdditionForCountry.Clear();
            _includeAdditionForOvertimeFromContract.Clear();
            _includeDutyAdditionSet.Clear();
            _includeNightWorkAdditionSet.Clear();
        }

        public bool IsIncludeBonusFromContractSet([CanBeNull] Country country)
        {
            // A null country returns false without touching the cache or the database, and this
            // check has to come before country.Id is read.
            if (country == null)
            {
                return false;
            }

            // A cached false is a hit too, so a country without a configuration row is queried
            // only once per Refresh.
            if (_includeBonusFromContractForCountry.ContainsKey(country.Id))
            {
                return _includeBonusFromContractForCountry[country.Id];
            }

            // The nested usings dispose the scope from SetNoTracking before the unit of work
            // itself.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            using (unitOfWork.SetNoTracking())
            {
                // FirstOrDefault yields false when no row matches; for example, a country with Id
                // 7 and no configuration row returns false and caches false.
                bool result = unitOfWork.MinimalCountryRateConfigurations.GetAll()
                    .Where(x => x.CountryId == country.Id)
                    .Select(x => x.IncludeBounsFromContract)
                    .FirstOrDefault();

                _includeBonusFromContractForCountry[country.Id] = result;

                return result;
            }           
        }

        /// <summary>
        /// Same lookup as the bonus flag, reading IncludeEuWorkAddition into its own cache.
        /// </summary>
        public bool IsIncludeEuWorkAdditionSet([CanBeNull] Country country)
        {
            if (country == null)
            {
                return false;
            }

            if (_includeEuWorkAdditionForCountry.ContainsKey(country.Id))
            {
                return _includeEuWorkAdditionForCountry[country.Id];
            }

            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            using (unitOfWork.SetNoTracking())
            {
                bool result = unitOfWork.MinimalCountryRateConfigurations.GetAll()
                    .Where(x => x.CountryId == country.Id)
                    .Select(x => x.IncludeEuWorkAddition)
                    .FirstOrDefault();

                _includeEuWorkAdditionForCountry[country.Id] = result;

                return result;
            }
        }

        /// <summary>
        /// Same lookup, reading IncludeAdditionForOvertimeFromContract.
        /// </summary>
        public bool IsIncludeOvertimeAdditionSet([CanBeNull] Country country)
        {
            if (country == null)
            {
                return false;
            }

            if (_includeAdditionForOvertimeFromContract.ContainsKey(country.Id))
            {
                return _includeAdditionForOvertimeFromContract[country.Id];
            }

            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            using (unitOfWork.SetNoTracking())
            {
                bool result = unitOfWork.MinimalCountryRateConfigurations.GetAll()
                    .Where(x => x.CountryId == country.Id)
                    .Select(x => x.IncludeAdditionForOvertimeFromContract)
                    .FirstOrDefault();

                _includeAdditionForOvertimeFromContract[country.Id] = result;

                return result;
            }
        }

        /// <summary>
        /// Same lookup, reading IncludeAdditionForDutyFromContract.
        /// </summary>
        public bool IsIncludeDutyAdditionSet([CanBeNull] Country country)
        {
            if (country == null)
            {
                return false;
            }

            if (_includeDutyAdditionSet.ContainsKey(country.Id))
            {
                return _includeDutyAdditionSet[country.Id];
            }

            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            using (unitOfWork.SetNoTracking())
            {
                bool result = unitOfWork.MinimalCountryRateConfigurations.GetAll()
                    .Where(x => x.CountryId == country.Id)
                    .Select(x => x.IncludeAdditionForDutyFromContract)
                    .FirstOrDefault();

                _includeDutyAdditionSet[country.Id] = result;

                return result;
            }
        }

        /// <summary>
        /// Same lookup, reading IncludeAdditionForNightTimeWorkFromContract.
        /// </summary>
        public bool IsIncludeNightWorkAdditionSet([CanBeNull] Country country)
        {
            if (country == null)
            {
                return false;
            }

            if (_includeNightWorkAdditionSet.ContainsKey(country.Id))
            {
                return _includeNightWorkAdditionSet[country.Id];
            }

            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            using (unitOfWork.SetNoTracking())
            {
                bool result = unitOfWork.MinimalCountryRateConfigurations.GetAll()
                    .Where(x => x.CountryId == country.Id)
                    .Select(x => x.IncludeAdditionForNightTimeWorkFromContract)
                    .FirstOrDefault();

                _includeNightWorkAdditionSet[country.Id] = result;

                return result;
            }
        }
    }
}
