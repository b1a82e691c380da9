/*
 * Loads, adds, updates and deletes trip loans through the TripLoans repository, converting between
 * TripLoan business objects and entities. Loans are grouped by TripEntityId, and LoadAll,
 * LoadAllWithDependencies and RemoveAll act on every loan of one trip. AddOrUpdate checks whether
 * an entity with the loan's Id exists and falls back to Add otherwise. Add defers writing the
 * generated key back to the business object until the unit of work commits.
 */
namespace ObvoRa.DataModel.Storage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ObvoRa.DataAccess;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataModel.Containers.Trips;
    using ObvoRa.DataModel.Extensions;

    public class TripLoanStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        #region Constructors

        public TripLoanStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            this._unitOfWork = unitOfWork;
        }

        #endregion

        /// <summary>
        /// This is the plain variant, which does not request the Currency relation, unlike
        /// LoadAllWithDependencies.
        /// </summary>
        public ICollection<TripLoan> LoadAll(int tripId)
        {
            return _unitOfWork
                    .TripLoans
                    .GetAll()
                    .Where(tripLoanEntity => tripLoanEntity.TripEntityId == tripId)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
        }


        /// <summary>
        /// Pobiera TripLoan wraz z dependencjami
        /// </summary>
        /// <param name="tripId"></param>
        public ICollection<TripLoan> LoadAllWithDependencies(int tripId)
        {
                return this._unitOfWork.TripLoans
                    .IncludeRelation(entity => entity.Currency)
                    .GetAll()
                    .Where(tripLoanEntity => tripLoanEntity.TripEntityId == tripId)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
        }

        public void RemoveAll(int tripId)
        {
            // Matches by trip id, not by loan id.
            _unitOfWork.TripLoans.DeleteByExpression(item => item.TripEntityId == tripId);
        }

        public void Add(TripLoan tripLoans)
        {
            var tripEntity = tripLoans.ConvertToEntity();

            this._unitOfWork.TripLoans.Add(tripEntity);

            // The callback captures both objects, so after commit tripLoans.Id receives whatever
            // key the entity then holds.
            _unitOfWork.AddAfterCommitAction(() => tripLoans.Id = tripEntity.TripLoanEntityId);
        }

        public TripLoan Load(int id)
        {
            var entity = this._unitOfWork
                             .TripLoans
                             .IncludeRelation(item => item.Currency)
                             .GetByExpression(item => item.TripEntityId == id);

            return entity.ConvertToBusinessObject();
        }

        public void AddOrUpdate(TripLoan tripLoans)
        {
            // A loan whose Id matches no stored entity is added; otherwise its converted entity
            // replaces the stored one.
            if(!this._unitOfWork.TripLoans.GetAll().Any(entity => entity.TripLoanEntityId == tripLoans.Id))
            {
                Add(tripLoans);    
                return;
            }

            var tripEntity = tripLoans.ConvertToEntity();

            this._unitOfWork.TripLoans.Update(tripEntity);
        }
    }
}
