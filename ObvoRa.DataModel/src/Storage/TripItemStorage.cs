/*
 * Reads and writes trip items and accommodations through the shared unit of work, turning entities
 * into business objects with the ConvertToBusinessObject and ConvertToEntity extensions. Most
 * reads run inside a no-tracking scope and eagerly load the destination country and its currency,
 * so callers can use those relations after the query. Writes are only queued on the unit of work,
 * and the new item id is copied back after the commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class TripItemStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public TripItemStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        public ICollection<TripItem> LoadAll(int tripId)
        {
            // The no-tracking scope is disposed at the end of the using block, so ToList runs
            // inside the block and the query executes while tracking is still off.
            using (((IManagedUnitOfWork)_unitOfWork).SetNoTracking())
            {
                var list = this._unitOfWork.TripItems
                    .IncludeRelation(x => x.DestinationCountry)
                    .IncludeRelation(x => x.DestinationCountry.Currency)
                    .GetAll()
                    .Where(tripItemEntity => tripItemEntity.TripEntityId == tripId).ToList();

                return list.ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Groups the items of several trips in one query, keyed by trip id. A trip with no items
        /// gets no key, so callers must check for a key rather than expect an empty list, and an
        /// empty id list returns an empty dictionary. For ids {1, 2} where only trip 1 has two
        /// items, the result is {1: [a, b]}. No no-tracking scope is opened here.
        /// </summary>
        public Dictionary<int, List<TripItem>> LoadAll(List<int> tripIds)
        {
            var list = this._unitOfWork.TripItems
                .IncludeRelation(x => x.DestinationCountry)
                .IncludeRelation(x => x.DestinationCountry.Currency)
                .GetAll().Where(tripPartsEntity => tripIds.Contains(tripPartsEntity.TripEntityId)).ToList(); 

            Dictionary<int, List<TripItem>> results = new Dictionary<int, List<TripItem>>();
            foreach (var entity in list)
            {
                if (!results.ContainsKey(entity.TripEntityId))
                {
                    results[entity.TripEntityId] = new List<TripItem>();
                }

                results[entity.TripEntityId].Add(entity.ConvertToBusinessObject());
            }

            return results;
        }


        /// <summary>
        /// Returns the driver's items that fall strictly between the two dates, since both bounds
        /// are exclusive: an item dated exactly dateFrom is left out. When tripId is given, that
        /// trip's own items are skipped, which leaves only the driver's items from other trips in
        /// the range.
        /// </summary>
        public ICollection<TripItem> Load(int? tripId, int driverId, DateTime dateFrom, DateTime dateTo)
        {
            using (((IManagedUnitOfWork)_unitOfWork).SetNoTracking())
            {
                var items = this._unitOfWork.TripItems
                                .IncludeRelation(x => x.DestinationCountry)
                                .IncludeRelation(x => x.DestinationCountry.Currency)
                                .GetAll()
                                .Where(tripItemEntity => tripItemEntity.Trip.DriverEntityId == driverId &&
                                (tripItemEntity.EventDate>dateFrom && tripItemEntity.EventDate<dateTo));
                // The extra Where is added before ToList, so it becomes part of the same query.
                if (tripId.HasValue)
                {
                    items = items.Where(t => t.TripEntityId != tripId.Value);
                }
                return items.ToList().ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Uses the same rules as the item overload but matches on the accommodation start date.
        /// Enumerating inside the using block keeps the query in the no-tracking scope.
        /// </summary>
        public ICollection<TripAccommodation> LoadAccomodations(int? tripId, int driverId, DateTime dateFrom, DateTime dateTo)
        {
            using (((IManagedUnitOfWork)_unitOfWork).SetNoTracking())
            {
                var items = this._unitOfWork.TripAccommodations
                                .IncludeRelation(x => x.Country)
                                .IncludeRelation(x => x.Country.Currency)
                                .GetAll()
                                .Where(accomodationItemEntity => accomodationItemEntity.Trip.DriverEntityId == driverId &&
                                (accomodationItemEntity.AccommodationStartDate > dateFrom && accomodationItemEntity.AccommodationStartDate < dateTo));
                if (tripId.HasValue)
                {
                    items = items.Where(t => t.TripEntityId != tripId.Value);
                }
                var result = new List<TripAccommodation>();
                foreach (var accomodation in items)
                {
                    result.Add(accomodation.ConvertToBusinessObject());
                }
                return result;
            }
        }

        /// <summary>
        /// Also loads the vehicle and its identifications, which the plain loads leave unloaded.
        /// </summary>
        public ICollection<TripItem> LoadAllWithVehicle(int tripId)
        {
            using (((IManagedUnitOfWork)_unitOfWork).SetNoTracking())
            {
                return this._unitOfWork.TripItems
                    .IncludeRelation(x => x.DestinationCountry)
                    .IncludeRelation(x => x.DestinationCountry.Currency)
                    .IncludeRelation(x => x.Vehicle)
                    .IncludeRelation(x => x.Vehicle.VehicleIdentifications)
                    .GetAll()
                    .Where(tripItemEntity => tripItemEntity.TripEntityId == tripId)
                    .ToList()
                    .ConvertToBusinessObject();
            }
        }

        public void RemoveAll(int tripId)
        {
            // Deletes by predicate, so a trip with no items simply deletes nothing.
            _unitOfWork.TripItems.DeleteByExpression(item => item.TripEntityId == tripId);
        }

        /// <summary>
        /// The entity gets its key only when the unit of work commits. Until then tripItem.Id keeps
        /// its old value, and the after-commit action copies the generated id back.
        /// </summary>
        public void Add(TripItem tripItem)
        {
            var entity = tripItem.ConvertToEntity();
            _unitOfWork.TripItems.Add(entity);

            ((IManagedUnitOfWork)_unitOfWork).AddAfterCommitAction(() => tripItem.Id = entity.TripItemEntityId);
        }

        /// <summary>
        /// Loads the vehicle but not its identifications, unlike LoadAllWithVehicle.
        /// </summary>
        public TripItem Load(int id)
        {
            using (((IManagedUnitOfWork)_unitOfWork).SetNoTracking())
            {
                return this._unitOfWork.TripItems
                    .IncludeRelation(tripItems => tripItems.DestinationCountry)
                    .IncludeRelation(tripItems => tripItems.DestinationCountry.Currency)
                    .IncludeRelation(tripItems => tripItems.Vehicle)
                    .GetByExpression(tripItem => tripItem.TripEntityId == id)
                    .ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Treats any Id without a matching TripItemEntityId, including an unsaved default, as new
        /// and hands it to Add. Otherwise a freshly converted entity is passed to Update.
        /// </summary>
        public void AddOrUpdate(TripItem tripItem)
        {
            if (!this._unitOfWork.TripItems.GetAll().Any(entity => entity.TripItemEntityId == tripItem.Id))
            {
                this.Add(tripItem);
                return;
            }

            var entity = tripItem.ConvertToEntity();
            this._unitOfWork.TripItems.Update(entity);
        }
    }
}
