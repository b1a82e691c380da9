/*
 * Reads and writes trip allowance configurations through one unit of work, converting between
 * stored entities and business objects. Each read opens a no-tracking scope, eager-loads the
 * country and currency relations, runs the query with ToList and only then converts each row in
 * memory. Writes only register adds, updates or deletes on the unit of work; nothing here commits.
 * The id of a configuration added through Add is copied back only by an after-commit action.
 * Default allowances are built in memory and linked to the stored country and currency rows
 * without being saved.
 */
#region General Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Extensions;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Extensions;

#endregion //General Using Directives

namespace ObvoRa.DataModel.Storage
{
    public class TripAllowanceStorage
    {
        #region Private Readonly Properties

        #region _unitOfWork
        /// <summary>
        /// Set once in the constructor and never null afterwards; every method reads and writes
        /// through it, so changes registered here stay pending on it until it is committed.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        #endregion //_unitOfWork

        #endregion //Private Readonly Properties

        #region Construktors

        public TripAllowanceStorage(IUnitOfWork unitOfWork)
        {
            // A null unit of work is rejected with a plain Exception, so no method needs to check
            // the field again.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }
            _unitOfWork = unitOfWork;
        }

        #endregion //Construktors

        #region Public Methods

        public IEnumerable<TripAllowanceConfiguration> LoadAll()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // The first ToList runs the query while the no-tracking scope is still open; the
                // ordering by country name is applied in the query, and conversion to business
                // objects happens afterwards on the loaded rows.
                return _unitOfWork.TripAllowances
                    .IncludeRelation(tripAllowances => tripAllowances.Country)
                    .IncludeRelation(tripAllowances => tripAllowances.Country.Currency)
                    .IncludeRelation(tripAllowances => tripAllowances.AllowanceCurrency)
                    .IncludeRelation(tripAllowances => tripAllowances.AllowanceAccomodationCurrency)
                    .IncludeRelation(tripAllowances => tripAllowances.AllowanceHotelLimitationCurrency)
                    .IncludeRelation(tripAllowances => tripAllowances.AllowanceSanitarityCurrency)
                    .GetAll().OrderBy(x => x.Country.CountryName)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
            }
        }

        public List<TripAllowanceConfiguration> GetDefaultAllowances()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Both lookups are keyed by entity id, so the foreign-key ids on each default
                // entry can be resolved to loaded rows below.
                var currenciesDictionary = _unitOfWork.CurrencyEntries.GetAll().ToDictionary(x => x.CurrencyDictionaryEntityId);
                var countriesDictionary = _unitOfWork.CountriesEntries.GetAll().ToDictionary(x => x.CountryDictionaryEntityId);
                var defaultAllways = TripsAllowanceConfiguration.GetAllDefaultAllowances();

                // The Europe entry is added only when a stored country carries the Europe nation
                // code; that row's id becomes the entry's country id, otherwise no Europe default
                // is returned.
                var europeCountry = countriesDictionary.Values.FirstOrDefault(x => x.NationId == NationalityCodesConverter.EuropeCountryCode);
                if (europeCountry != null)
                {
                    defaultAllways.Add(TripsAllowanceConfiguration.GetEuropeDefultAllowances(europeCountry.CountryDictionaryEntityId));
                }

                foreach (var tripAllowanceEntity in defaultAllways)
                {
                    // Each reference is assigned only when its id is found; an unmatched id leaves
                    // that navigation property as the default configuration built it.
                    if (countriesDictionary.ContainsKey(tripAllowanceEntity.CountryId)) tripAllowanceEntity.Country = countriesDictionary[tripAllowanceEntity.CountryId];
                    if (currenciesDictionary.ContainsKey(tripAllowanceEntity.AllowanceAccomodationCurrencyId)) tripAllowanceEntity.AllowanceAccomodationCurrency = currenciesDictionary[tripAllowanceEntity.AllowanceAccomodationCurrencyId];
                    if (currenciesDictionary.ContainsKey(tripAllowanceEntity.AllowanceHotelLimitationCurrencyId)) tripAllowanceEntity.AllowanceHotelLimitationCurrency = currenciesDictionary[tripAllowanceEntity.AllowanceHotelLimitationCurrencyId];
                    if (currenciesDictionary.ContainsKey(tripAllowanceEntity.AllowanceCurrencyId)) tripAllowanceEntity.AllowanceCurrency = currenciesDictionary[tripAllowanceEntity.AllowanceCurrencyId];
                    // The sanitary currency id is optional, so a null id skips the lookup and the
                    // reference stays unset.
                    if (tripAllowanceEntity.AllowanceSanitarityCurrencyId.HasValue)
                        if (currenciesDictionary.ContainsKey(tripAllowanceEntity.AllowanceSanitarityCurrencyId.Value)) tripAllowanceEntity.AllowanceSanitarityCurrency = currenciesDictionary[tripAllowanceEntity.AllowanceSanitarityCurrencyId.Value];
                }
                // The defaults are returned as business objects only; nothing is added to the unit
                // of work.
                return defaultAllways.Select(entity => entity.ConvertToBusinessObject()).ToList();
            }
        }

        public IList<TripAllowanceConfiguration> LoadForCountry(Country country)
        {
            using (_unitOfWork.SetNoTracking())
            {

                return _unitOfWork.TripAllowances
                    .IncludeRelation(tripAllowances => tripAllowances.Country)
                    .IncludeRelation(tripAllowances => tripAllowances.Country.Currency)
                    .IncludeRelation(tripAllowances => tripAllowances.AllowanceCurrency)
                    .IncludeRelation(tripAllowances => tripAllowances.AllowanceAccomodationCurrency)
                    .IncludeRelation(tripAllowances => tripAllowances.AllowanceHotelLimitationCurrency)
                    .IncludeRelation(tripAllowances => tripAllowances.AllowanceSanitarityCurrency)
                    .GetAll()
                    .Where(tripAllowance => tripAllowance.CountryId == country.Id)
                    .OrderBy(x => x.Country.CountryName)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
            }
        }


        public void Add(TripAllowanceConfiguration tripAllowanceConfiguration)
        {
            TripAllowanceEntity entity = tripAllowanceConfiguration.ConvertToEntity();
            _unitOfWork.TripAllowances.Add(entity);
            // The entity's id is read only when the commit runs this action, so until then the
            // business object keeps the Id it came with.
            _unitOfWork.AddAfterCommitAction(() => { tripAllowanceConfiguration.Id = entity.TripAllowanceEntityId; });
        }

        /// <summary>
        /// Returns null when no row has the id. Unlike LoadAll and LoadForCountry, this query does
        /// not eager-load the country's own currency.
        /// </summary>
        public TripAllowanceConfiguration Load(int id)
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.TripAllowances
                .IncludeRelation(tripAllowances => tripAllowances.Country)
                .IncludeRelation(tripAllowances => tripAllowances.AllowanceCurrency)
                .IncludeRelation(tripAllowances => tripAllowances.AllowanceAccomodationCurrency)
                .IncludeRelation(tripAllowances => tripAllowances.AllowanceHotelLimitationCurrency)
                .IncludeRelation(tripAllowances => tripAllowances.AllowanceSanitarityCurrency)
                .GetAll()
                .Where(x => x.TripAllowanceEntityId == id)
                .ToList()
                .Select(x => x.ConvertToBusinessObject())
                .FirstOrDefault();
            }
        }

        public void AddOrUpdate(TripAllowanceConfiguration tripAllowanceConfiguration)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Existence is decided by Id alone: an Id matching no row goes through Add and
                // gets the after-commit id write-back, while a matching one is sent to Update as a
                // freshly converted entity.
                if (!_unitOfWork.TripAllowances.Exists(entity => entity.TripAllowanceEntityId == tripAllowanceConfiguration.Id))
                {
                    Add(tripAllowanceConfiguration);
                }
                else
                {
                    _unitOfWork.TripAllowances.Update(tripAllowanceConfiguration.ConvertToEntity());
                }
            }
        }

        public void SaveChanges(List<TripAllowanceConfiguration> allowances)
        {
            // A null or empty list returns before any query, so it never reaches the comparison
            // below with the stored table.
            if (allowances == null || !allowances.Any())
            {
                return;
            }

            using (_unitOfWork.SetNoTracking())
            {
                List<TripAllowanceEntity> convertedAllowances = allowances.ConvertAll(x => x.ConvertToEntity());
                // The whole stored table is loaded and compared with the converted list by
                // TripAllowanceEntityId, so the list is compared against every stored row, not a
                // subset.
                CollectionDifference<TripAllowanceEntity> difference = _unitOfWork.TripAllowances.GetAll().ToList().CalculateDifference(convertedAllowances, allowance => allowance.TripAllowanceEntityId);
                // Entities added here get no after-commit action, so, unlike Add, the Ids of the
                // passed business objects are not updated after the commit.
                difference.NewItems.ForEach(allowance => { _unitOfWork.TripAllowances.Add(allowance); });
                // Modified items pass both the stored entity and its changed copy, since the
                // stored one was loaded without tracking.
                difference.ModifiedItems.ForEach(allowance => { _unitOfWork.TripAllowances.UpdateOriginalEntity(allowance.Source, allowance.Modified); });
                difference.DeletedItems.ForEach(allowance => { _unitOfWork.TripAllowances.Delete(allowance); });
            }
        }

        #endregion //Public Methods
    }
}
