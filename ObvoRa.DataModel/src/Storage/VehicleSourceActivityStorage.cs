/*
 * Loads and stages changes to activity records taken from one vehicle's data, through a shared
 * unit of work. Records are found by the ids of all the vehicle's identifications and returned as
 * business objects ordered by start time, then end time. Add and update convert each activity into
 * a vehicle activity entity tied to the vehicle's last identification, and they throw when the
 * vehicle id is 0. Delete removes records by activity id without that check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage
{
    public class VehicleSourceActivityStorage : IUserModifiedEventsStorage<VehicleSourceDriverActivity>
    {
        private readonly IUnitOfWork _unitOfWork;

        public VehicleSourceActivityStorage(IUnitOfWork unitOfWork, Containers.Vehicle.Vehicle vehicle)
        {
            _unitOfWork = unitOfWork;
            Vehicle = vehicle;
        }

        public Containers.Vehicle.Vehicle Vehicle { get; private set; }

        public Containers.Driver.Driver Driver { get; private set; }       

        public ICollection<VehicleSourceDriverActivity> LoadUserModifiedEvents()
        {
            // Every identification the vehicle has had is included, so a vehicle with
            // identifications 5 and 9 gets activities linked to either.
            var vehicleIdentificationIds = Vehicle.VehicleIdentifications
                .Select(x => x.VehicleIdentificationId)
                .ToList();

            using (_unitOfWork.SetNoTracking())
            {
                // Both relations are loaded with the activities; the filter below depends on the
                // vehicle identification relation.
                return _unitOfWork.VehicleActivities.IncludeRelation(activity => activity.VehicleIdentification)
                    .IncludeRelation(activity => activity.DriverCard)
                    .GetAll()
                    .Where(i => vehicleIdentificationIds.Contains(i.VehicleIdentification.VehicleIdentificationEntityId))
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .OrderBy(activity => activity.StartTime)
                    .ThenBy(activity => activity.EndTime)
                    .ToList();
            }
        }             

        public void AddRange(ICollection<VehicleSourceDriverActivity> vehicleActivities)
        {
            // Null or empty input returns at once, before the vehicle check.
            if (vehicleActivities == null || !vehicleActivities.Any()) return;

            ThrowExceptionIfNoVehicleExist(Vehicle.VehicleId);

            // If the vehicle has no last identification, the entities get identification id 0.
            var vehicleIdentificationId = Vehicle.LastVehicleIdentification?.VehicleIdentificationId ?? 0;

            var entitycollection = vehicleActivities
                .Select(activity => activity.ConvertToVehicleActivityEntity(vehicleIdentificationId))
                .ToList();

            // Resetting the key means the repository receives the activities without the ids
            // copied from the business objects.
            entitycollection.ForEach(activity => activity.VehicleActivityEntityId = 0);

            _unitOfWork.VehicleActivities.Add(entitycollection);
        }

        public void UpdateRange(ICollection<VehicleSourceDriverActivity> vehicleActivities)
        {
            if (vehicleActivities == null || !vehicleActivities.Any()) return;

            ThrowExceptionIfNoVehicleExist(Vehicle.VehicleId);

            var vehicleIdentificationId = Vehicle.LastVehicleIdentification?.VehicleIdentificationId ?? 0;

            var entitycollection = vehicleActivities
                .Select(activity => activity.ConvertToVehicleActivityEntity(vehicleIdentificationId))
                .ToList();

            // UpdateRange does not clear keys, so each entity is staged for update with whatever
            // key the conversion gave it.
            foreach (var vehicleActivityEntity in entitycollection)
            {
                _unitOfWork.VehicleActivities.Update(vehicleActivityEntity);
            }
        }

        public void DeleteRange(ICollection<VehicleSourceDriverActivity> vehicleActivities)
        {
            if (vehicleActivities == null || !vehicleActivities.Any()) return;

            var idsToDelete = vehicleActivities.Select(x => x.ActivityId).ToList();
            // Ids come from ActivityId and are matched to VehicleActivityEntityId in a single
            // delete expression.
            _unitOfWork.VehicleActivities.DeleteByExpression(x => idsToDelete.Contains(x.VehicleActivityEntityId));
        }

        private void ThrowExceptionIfNoVehicleExist(int vehicleId)
        {
            // A vehicle id of 0 counts as no vehicle and raises a plain Exception.
            if (vehicleId == 0)
                throw new Exception("W repozytorium brak pojazdu o podamym identyfikatorze");
        }
    }
}
