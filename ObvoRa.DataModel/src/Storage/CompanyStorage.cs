/*
 * Reads and saves Company aggregates through a unit of work. Reads eagerly include the
 * representative and director relations, and the country relations, then convert entities to
 * business objects. Writes only stage changes on the unit of work, and committing is left to its
 * owner. AddOrUpdate chooses by company id: zero means add. Otherwise each attached related entity
 * is added or updated according to its own id before the company itself is updated.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Company;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class CompanyStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// A null unit of work is rejected at construction, so later members can use it without
        /// checks.
        /// </summary>
        public CompanyStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new System.Exception("UnitOfWork nie może być nullem");
            }
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Returns the first company in query order, or a new empty Company when none exist, so
        /// callers never receive null.
        /// </summary>
        public Company LoadCurrentOrDefault()
        {
            return LoadAll().FirstOrDefault() ?? new Company();
        }
        public IEnumerable<Company> LoadAll()
        {
            // ToList runs the database query first, so the conversion happens in memory. Select is
            // deferred, so the conversion repeats each time the result is enumerated.
            return _unitOfWork.Companies
                .IncludeRelation(x => x.FranceRepresentativeEntity)
                .IncludeRelation(x => x.HollandRepresentativeEntity)
                .IncludeRelation(x => x.CompanyDirectorEntity)
                .IncludeRelation(x => x.CompanyDirectorEntity.DirectorBirthCountry)
                .IncludeRelation(x => x.CompanyDirectorEntity.DirectorCountry )
                .IncludeRelation(x => x.Country)
                .GetAll()
                .ToList()
                .Select(entity => entity.ConvertToBusinessObject());

        }

        public void Add(Company company)
        {
            var entity = company.ConvertToEntity();
            _unitOfWork.Companies.Add(entity);
            // The entity's id is copied back into the company only once the unit of work commits.
            // Until then company.Id keeps its old value, for example 0.
            _unitOfWork.AddAfterCommitAction(() =>
            {
                company.Id = entity.CompanyEntityId;
            });


        }

        /// <summary>
        /// Unlike LoadAll, this read does not include the Country relation. The match on id is
        /// applied to the GetAll result.
        /// </summary>
        public Company Load(int id)
        {
            return _unitOfWork.Companies.IncludeRelation(x => x.FranceRepresentativeEntity)
                .IncludeRelation(x => x.HollandRepresentativeEntity)
                .IncludeRelation(x => x.CompanyDirectorEntity)
                .IncludeRelation(x => x.CompanyDirectorEntity.DirectorBirthCountry)
                .IncludeRelation(x => x.CompanyDirectorEntity.DirectorCountry)
                .GetAll().FirstOrDefault(x => x.CompanyEntityId == id).ConvertToBusinessObject();
        }

        public void AddOrUpdate(Company company)
        {
            // An id of 0 marks a company that was never saved, so it is staged as a new row
            // instead of an update.
            if (company.Id == 0)
            {
                Add(company);
                return;
            }

            var entity = company.ConvertToEntity();
            // Each related entity follows the same rule: a nonzero id is staged as an update, zero
            // as an add, and a null relation is left alone.
            if (entity.FranceRepresentativeEntity != null)
            {
                if (entity.FranceRepresentativeEntity.FranceRepresentativeEntityId != 0)
                {
                    _unitOfWork.FranceRepresentativeEntries.Update(entity.FranceRepresentativeEntity);
                }
                else
                {
                    _unitOfWork.FranceRepresentativeEntries.Add(entity.FranceRepresentativeEntity);
                }
            }
            if (entity.CompanyDirectorEntity != null)
            {
                if (entity.CompanyDirectorEntity.CompanyDirectorEntityId != 0)
                {
                    _unitOfWork.CompanyDirectorEntries.Update(entity.CompanyDirectorEntity);
                }
                else
                {
                    _unitOfWork.CompanyDirectorEntries.Add(entity.CompanyDirectorEntity);
                }
            }
            if (entity.HollandRepresentativeEntity != null)
            {
                if (entity.HollandRepresentativeEntity.HollandRepresentativeEntityId != 0)
                {
                    _unitOfWork.HollandRepresentativeEntries.Update(entity.HollandRepresentativeEntity);
                }
                else
                {
                    _unitOfWork.HollandRepresentativeEntries.Add(entity.HollandRepresentativeEntity);
                }
            }

            // The company row is staged last, after its related entities.
            _unitOfWork.Companies.Update(entity);
        }
    }
}
