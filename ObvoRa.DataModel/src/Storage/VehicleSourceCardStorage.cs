/*
 * Reads and writes the card activities recorded for one vehicle, matching rows to it through the
 * ids of its vehicle identifications. Loading runs inside a no-tracking scope and returns business
 * objects sorted by start time, then end time. The add, update and delete methods convert business
 * objects to entities and hand them to the unit of work's card activity repository.
 * DeleteOldCardActivities works from the vehicle passed to it, not from the Vehicle property.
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
    public class VehicleSourceCardStorage : IUserModifiedEventsStorage<VehicleSourceCardActivity>
    {
        public VehicleSourceCardStorage(IUnitOfWork unitOfWork, Vehicle vehicle)
        {
            _unitOfWork = unitOfWork;
            Vehicle = vehicle;
        }

        public Vehicle Vehicle { get; private set; }

        public ICollection<VehicleSourceCardActivity> LoadUserModifiedEvents()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // The first ToList materializes the whole card activity set, so the identification
                // filter runs in memory. A vehicle with no identifications gets an empty list.
                var activityEntities = _unitOfWork.VehicleCardActivities.IncludeRelation(activity => activity.VehicleIdentification).IncludeRelation(activity => activity.DriverCard).GetAll().ToList().Where(i => Vehicle.VehicleIdentifications.Any(vi => i.VehicleIdentification.VehicleIdentificationEntityId == vi.VehicleIdentificationId)).ToList();

                // EndTime breaks ties on StartTime, so activities 08:00–09:00 and 08:00–08:30 come
                // back with the 08:30 one first.
                var ret = activityEntities.Select((VehicleCardActivityEntity entity) => entity.ConvertToBusinessObject()).OrderBy(
                    activity => activity.StartTime).ThenBy(activity => activity.EndTime).ToList();
                return ret;
            }
        }

        public void AddRange(ICollection<VehicleSourceCardActivity> items)
        {
            // Null or empty input returns without touching the unit of work. UpdateRange and
            // DeleteRange open with the same guard.
            if (items == null || !items.Any())
            {
                return;
            }
            var entities = items.Select((VehicleSourceCardActivity item) => item.ConvertToEntity()).ToList();
            // Zeroing the key before Add means the added entities carry none of the ids the items
            // held.
            entities.ForEach(item => item.VehicleCardActivityEntityId = 0);
            _unitOfWork.VehicleCardActivities.Add(entities);
        }

        public void UpdateRange(ICollection<VehicleSourceCardActivity> items)
        {
            if (items == null || !items.Any())
            {
                return;
            }
            var entities = items.Select((VehicleSourceCardActivity item) => item.ConvertToEntity()).ToList();
            foreach (var entity in entities)
            {
                _unitOfWork.VehicleCardActivities.Update(entity);
            }
        }

        public void DeleteRange(ICollection<VehicleSourceCardActivity> items)
        {
            if (items == null || !items.Any())
            {
                return;
            }
            // Rows are chosen by id alone, and an id that matches no row deletes nothing.
            var idsToDelete = items.Select(x => x.CardActivityId).ToList();
            _unitOfWork.VehicleCardActivities.DeleteByExpression(x => idsToDelete.Contains(x.VehicleCardActivityEntityId));
        }

        public void DeleteOldCardActivities(Vehicle vehicle, DateTime? timeLimit)
        {
            var vehicleIdentificationIds = vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId).ToList();
            // Without identifications no row can match, so the method returns before any delete.
            if (!vehicleIdentificationIds.Any())
            {
                return;
            }

            // A null limit removes every card activity of the vehicle, whatever its time.
            if (!timeLimit.HasValue)
            {
                _unitOfWork.VehicleCardActivities.DeleteByExpression(x => vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
                return;
            }

            // The bound is inclusive: with a limit of 12:00, an activity ending at 12:00 is
            // deleted and one ending at 12:01 is kept.
            _unitOfWork.VehicleCardActivities.DeleteByExpression(x => x.EndTime <= timeLimit && vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
        }

        private readonly IUnitOfWork _unitOfWork;
    }
}
