/*
 * Reads, adds, updates and deletes trip accommodation rows through the injected unit of work,
 * converting between data entities and TripAccommodation business objects with the ConvertToEntity
 * and ConvertToBusinessObject extensions. Both read paths attach the Currency and Country
 * relations before converting. Add passes the entity to the repository and registers an
 * after-commit action that copies the entity's key back onto the business object, so the caller's
 * Id is set only after the unit of work commits.
 */
#region

using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;

#endregion

namespace ObvoRa.DataModel.Storage
{
    public class TripAccommodationsStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// A null unit of work is rejected here, so every method can use _unitOfWork without its
        /// own check.
        /// </summary>
        public TripAccommodationsStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new System.Exception("UnitOfWork nie może być nullem");
            }
            _unitOfWork = unitOfWork;
        }

        public ICollection<TripAccommodation> LoadAll(int tripId)
        {
            // ToList runs the query first, so ConvertToBusinessObject works on in-memory entities
            // rather than inside the query.
            return
                _unitOfWork.TripAccommodations.IncludeRelation(entity => entity.Currency)
                    .IncludeRelation(entity => entity.Country)
                    .GetAll()
                    .Where(tripAccommodationEntity => tripAccommodationEntity.TripEntityId == tripId)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
        }

        public void RemoveAll(int tripId)
        {
            _unitOfWork.TripAccommodations.DeleteByExpression(item => item.TripEntityId == tripId);
        }

        public void Add(TripAccommodation tripAccommodation)
        {
            var tripEntity = tripAccommodation.ConvertToEntity();
            _unitOfWork.TripAccommodations.Add(tripEntity);
            // The entity key is read inside the action, when it runs after the commit, not at this
            // point.
            _unitOfWork.AddAfterCommitAction(
                () => { tripAccommodation.Id = tripEntity.TripAccommodationEntityId; });
        }

        public TripAccommodation Load(int id)
        {
            return
                _unitOfWork.TripAccommodations.IncludeRelation(entity => entity.Currency)
                    .IncludeRelation(entity => entity.Country)
                    .GetByExpression(entity => entity.TripAccommodationEntityId == id)
                    .ConvertToBusinessObject();
        }

        public void AddOrUpdate(TripAccommodation tripAccommodation)
        {
            // Any object whose Id matches no stored entity goes through Add, including one that
            // was already added but not yet committed.
            if (
                !_unitOfWork.TripAccommodations.GetAll()
                    .Any(entity => entity.TripAccommodationEntityId == tripAccommodation.Id))
            {
                Add(tripAccommodation);
                return;
            }

            // Update receives a freshly converted entity rather than one loaded from the
            // repository.
            var tripEntity = tripAccommodation.ConvertToEntity();
            _unitOfWork.TripAccommodations.Update(tripEntity);
        }
    }
}
