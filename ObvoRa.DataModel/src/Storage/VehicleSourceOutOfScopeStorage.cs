/*
 * Loads and stores the out-of-scope periods recorded for one vehicle, matched through the ids of
 * the vehicle's identifications. LoadUserModifiedEvents reads them with their identification and
 * driver card and without change tracking. It returns business objects sorted by start time, then
 * end time. AddRange, UpdateRange and DeleteRange convert items and pass them to the unit of
 * work's out-of-scope repository, and they do nothing for null or empty input.
 */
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
    public class VehicleSourceOutOfScopeStorage : IUserModifiedEventsStorage<VehicleSourceOutOfScope>
    {
        public VehicleSourceOutOfScopeStorage(IUnitOfWork unitOfWork, Vehicle vehicle)
        {
            _unitOfWork = unitOfWork;
            Vehicle = vehicle;
        }

        public Vehicle Vehicle { get; private set; }

        public ICollection<VehicleSourceOutOfScope> LoadUserModifiedEvents()
        {
            // The ids are collected once, before the query, so each row is tested against a plain
            // list. An empty list yields no rows.
            var vehicleIdentificationIds = Vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                var outOfScopeEntities = _unitOfWork.VehicleOutOfScopes.
                    IncludeRelation(activity => activity.VehicleIdentification).
                    IncludeRelation(activity => activity.DriverCard).
                    GetAll().Where(i => vehicleIdentificationIds.Contains(i.VehicleIdentification.VehicleIdentificationEntityId)).ToList();

                // Ties on start time are ordered by end time, so 10:00–11:00 precedes 10:00–12:00.
                var ret = outOfScopeEntities.Select(entity => entity.ConvertToBusinessObject()).OrderBy(
                    activity => activity.StartTime).ThenBy(activity => activity.EndTime).ToList();
                return ret;
            }
        }

        public void AddRange(ICollection<VehicleSourceOutOfScope> items)
        {
            if (items == null || !items.Any())
            {
                return;
            }
            var entities = items.Select(item => item.ConvertToEntity()).ToList();
            // The key is reset to 0 before Add, so the entities reach the repository without the
            // ids the items held.
            entities.ForEach(item => item.VehicleOutOfScopeEntityId = 0);
            _unitOfWork.VehicleOutOfScopes.Add(entities);
        }

        public void UpdateRange(ICollection<VehicleSourceOutOfScope> items)
        {
            if (items == null || !items.Any())
            {
                return;
            }
            var entities = items.Select(item => item.ConvertToEntity()).ToList();
            foreach (var entity in entities)
            {
                // Each entity is updated separately, keyed by whatever id ConvertToEntity gave it.
                _unitOfWork.VehicleOutOfScopes.Update(entity);
            }
        }

        public void DeleteRange(ICollection<VehicleSourceOutOfScope> items)
        {
            if (items == null || !items.Any())
            {
                return;
            }
            var idsToDelete = items.Select(x => x.OutOfScopeId).ToList();
            // Selection uses OutOfScopeId only; ids without a matching row remove nothing.
            _unitOfWork.VehicleOutOfScopes.DeleteByExpression(x => idsToDelete.Contains(x.VehicleOutOfScopeEntityId));
        }

        private readonly IUnitOfWork _unitOfWork;
    }
}
