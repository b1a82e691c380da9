/*
 * Loads and stores the place records of one vehicle, linking rows to it through its vehicle
 * identification ids. Loading runs without change tracking and brings the identification and
 * driver card with each row. It yields business objects ordered by start time, then end time. The
 * add, update and delete methods convert places to entities for the unit of work's place
 * repository and return early on null or an empty collection.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class VehicleSourcePlaceStorage : IUserModifiedEventsStorage<VehicleSourcePlace>
    {
        public VehicleSourcePlaceStorage(IUnitOfWork unitOfWork, Vehicle vehicle)
        {
            _unitOfWork = unitOfWork;
            Vehicle = vehicle;
        }

        public Vehicle Vehicle { get; private set; }

        public ICollection<VehicleSourcePlace> LoadUserModifiedEvents()
        {
            // The vehicle's identification ids become the filter list; a vehicle with none gets an
            // empty result.
            var vehicleIdentificationIds = Vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                var placeEntities = _unitOfWork.VehiclePlaces.
                    IncludeRelation(activity => activity.VehicleIdentification).
                    IncludeRelation(activity => activity.DriverCard).
                    GetAll().Where(i => vehicleIdentificationIds.Contains(i.VehicleIdentification.VehicleIdentificationEntityId)).ToList();

                // A later EndTime sorts after an earlier one when start times are equal, so
                // 07:00–07:10 precedes 07:00–07:45.
                var ret = placeEntities.Select(entity => entity.ConvertToBusinessObject()).OrderBy(
                    activity => activity.StartTime).ThenBy(activity => activity.EndTime).ToList();
                return ret;
            }
        }

        public void AddRange(ICollection<VehicleSourcePlace> places)
        {
            if (places == null || !places.Any())
            {
                return;
            }
            var entities = places.Select(place => place.ConvertToEntity()).ToList();
            // Clearing VehiclePlaceEntityId to 0 means the added entities keep none of the ids the
            // places carried.
            entities.ForEach(place => place.VehiclePlaceEntityId = 0);
            _unitOfWork.VehiclePlaces.Add(entities);
        }

        public void UpdateRange(ICollection<VehicleSourcePlace> places)
        {
            if (places == null || !places.Any())
            {
                return;
            }
            var entities = places.Select(activity => activity.ConvertToEntity()).ToList();
            foreach (var entity in entities)
            {
                // Places are updated one entity at a time, keyed by the id ConvertToEntity set.
                _unitOfWork.VehiclePlaces.Update(entity);
            }
        }

        public void DeleteRange(ICollection<VehicleSourcePlace> places)
        {
            if (places == null || !places.Any())
            {
                return;
            }
            var idsToDelete = places.Select(x => x.PlaceId).ToList();
            // Only PlaceId values are compared, so a place id with no stored row deletes nothing.
            _unitOfWork.VehiclePlaces.DeleteByExpression(x => idsToDelete.Contains(x.VehiclePlaceEntityId));
        }

        private readonly IUnitOfWork _unitOfWork;
    }
}
