/*
 * Implements the country dictionary over a unit of work whose CountriesEntries repository holds
 * the rows. Each read runs inside a SetNoTracking scope, loads Currency where the result needs it,
 * and converts entities into Country objects before returning them. Writes only call Add, Update
 * or Delete on the unit of work and never commit themselves; Add waits for an after-commit action
 * to learn the new key. SaveChanges reconciles the caller's full list against the stored rows and
 * leaves the Europe row out of the comparison.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Extensions;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Service.Storage;

namespace ObvoRa.DataModel.Storage
{
    public class CountriesDictionaryStorage : ICountriesDictionaryStorage
    {
        /// <summary>
        /// NationId of the row that GetEurope returns; SaveChanges removes rows with this NationId
        /// before comparing, so the caller's list can neither change nor delete that row.
        /// </summary>
        public const int EuropeNationId = 500;
        private readonly IUnitOfWork _unitOfWork;

        public CountriesDictionaryStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null) throw new Exception("UnitOfWork nie może być nullem");
            _unitOfWork = unitOfWork;
        }

        public IObservableCollection<Country> GetCountries()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // ToList runs the query first, so conversion happens in memory; sorting the
                // boolean descending puts priority countries (true) ahead of the rest, and each
                // group is sorted by name.
                return new BindableCollection<Country>(_unitOfWork.CountriesEntries.IncludeRelation(country => country.Currency)
                    .GetAll()
                    .OrderByDescending(x => x.IsPriorityCountry)
                    .ThenBy(x => x.CountryName)
                    .ToList().Select(country => country.ConvertToCountryObject()));
            }
        }

        public Country FindCountryWithMinimalConfiguration(string countryCode)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var minimal = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(x => x.Country)
                    .IncludeRelation(x => x.Country.Currency)
                    .GetAll()
                    .FirstOrDefault(x => x.Country.CountryCode.Equals(countryCode));

                // Having no configuration for the code, or a configuration without a Country,
                // returns null rather than throwing.
                if (minimal?.Country == null) return null;
                return minimal.Country.ConvertToCountryObject();
            }
        }

        public Country GetHomeland()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Single throws unless exactly one row has Homeland set, so zero or several
                // homeland rows fail here and in GetHomelandId.
                return _unitOfWork.CountriesEntries
                    .IncludeRelation(country => country.Currency)
                    .Find(x => x.Homeland).Single().ConvertToCountryObject();
            }
        }

        public Country GetEurope()
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.CountriesEntries
                    .IncludeRelation(country => country.Currency)
                    .Find(x => x.NationId == EuropeNationId).Single().ConvertToCountryObject();
            }
        }

        public int GetHomelandId()
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.CountriesEntries.Find(x => x.Homeland)
                    .Select(x => x.CountryDictionaryEntityId).Single();
            }
        }

        public void Add(Country country)
        {
            var countryEntity = country.ConvertToEntity();

            _unitOfWork.CountriesEntries.Add(countryEntity);

            // The entity's key is read only when the after-commit action runs, so country.Id keeps
            // its old value until the unit of work commits.
            _unitOfWork.AddAfterCommitAction(() =>
            {
                country.Id = countryEntity.CountryDictionaryEntityId;
            });
        }

        public void AddOrUpdate(Country country)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Existence is decided by Id alone; an Id with no stored row goes through Add and
                // its after-commit key copy.
                var exists = _unitOfWork.CountriesEntries.GetAll().Any(entity => entity.CountryDictionaryEntityId == country.Id);

                if (!exists)
                {
                    Add(country);
                    return;
                }

                var countryEntity = country.ConvertToEntity();

                _unitOfWork.CountriesEntries.Update(countryEntity);
            }
        }

        public void SaveChanges(List<Country> countries)
        {
            // A null or empty list leaves storage untouched.
            if (countries == null || !countries.Any()) return;

            using (_unitOfWork.SetNoTracking())
            {
                var countriesFromGui = countries.ConvertAll(x => x.ConvertToEntity());

                var entities = _unitOfWork.CountriesEntries.GetAll()
                    .Where(x => x.NationId != EuropeNationId).ToList();

                // Items are matched by CountryDictionaryEntityId; new items are added, modified
                // pairs pass both Source and Modified to UpdateOriginalEntity, and deleted items
                // are removed.
                var difference = entities.CalculateDifference(countriesFromGui, country => country.CountryDictionaryEntityId);

                difference.NewItems.ForEach(country =>
                {
                    _unitOfWork.CountriesEntries.Add(country);
                });

                difference.ModifiedItems.ForEach(country =>
                {
                    _unitOfWork.CountriesEntries.UpdateOriginalEntity(country.Source, country.Modified);
                });

                difference.DeletedItems.ForEach(country =>
                {
                    _unitOfWork.CountriesEntries.Delete(country);
                });
            }
        }


        public Country GetCountryByCode(int nationCode)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var countryEntity = _unitOfWork.CountriesEntries
                .IncludeRelation(country => country.Currency)
                .GetAll()
                .FirstOrDefault(x => x.NationId == nationCode);

                // An unknown nationCode returns null instead of throwing, unlike GetEurope.
                if (countryEntity != null) return countryEntity.ConvertToCountryObject();

                return null;
            }
        }

        public List<Country> GetCountriesByCode(List<int> nationCodes)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Rows are filtered by the NationId list and materialized before conversion; an
                // empty list gives an empty result.
                return _unitOfWork.CountriesEntries
                    .IncludeRelation(country => country.Currency)
                    .GetAll().Where(x => nationCodes.Contains(x.NationId)).ToList().Select(x => x.ConvertToCountryObject()).ToList();
            }
        }
    }
}
