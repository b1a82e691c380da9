/*
 * Maps one vehicle's GNSS place records between unit-of-work entities and business objects, scoped
 * by the ids of the vehicle's identifications. Reads convert entities and sort them by start time,
 * then end time. Writes convert business objects back to entities and pass them to the record
 * repository. The vehicle is fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using log4net;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class VehicleSourceGnssPlaceRecordsStorage : IUserModifiedEventsStorage<VehicleSourceGnssPlaceRecord>
    {
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Vehicle may be null; only Load checks for that.
        /// </summary>
        public VehicleSourceGnssPlaceRecordsStorage(IUnitOfWork unitOfWork, Vehicle vehicle)
        {
            _unitOfWork = unitOfWork;
            Vehicle = vehicle;
        }

        public Vehicle Vehicle { get; private set; }

        public ICollection<VehicleSourceGnssPlaceRecord> Load(DateTime startTime, DateTime endTime)
        {
            if (Vehicle == null)
            {
                return null;
            }

            var vehicleIdentifications = Vehicle.VehicleIdentifications.Select(i => i.VehicleIdentificationId).ToList();

            // Records are matched through their VehicleIdentification navigation within a
            // half-open window. With start 08:00 and end 09:00, a fix stamped 08:00 is included
            // and one stamped 09:00 is not. Conversion and sorting run in memory after the first
            // ToList.
            var gnssPlaceRecords = _unitOfWork.VehicleGnssPlaceRecords
                .IncludeRelation<VehicleIdentificationEntity>(i => i.VehicleIdentification)
                .GetAll()
                .Where(i => vehicleIdentifications.Contains(i.VehicleIdentification.VehicleIdentificationEntityId))
                .Where(x => x.GnssTimeStamp >= startTime &&
                            x.GnssTimeStamp < endTime)
                .ToList()
                .ConvertAll(x => x.ConvertToBusinessObject())
                .OrderBy(activity => activity.StartTime)
                .ThenBy(activity => activity.EndTime).ToList();

            return gnssPlaceRecords;
        }

        public ICollection<VehicleSourceGnssPlaceRecord> LoadUserModifiedEvents()
        {
            // Change tracking is off for the duration of this using block.
            using (_unitOfWork.SetNoTracking())
            {
                // The first ToList loads every GNSS place record with its identification and
                // driver card, so the vehicle filter runs in memory. The result holds all of the
                // vehicle's records, with no time bound.
                var userModifiedOperationTypeEntities = _unitOfWork.VehicleGnssPlaceRecords
                    .IncludeRelation<VehicleIdentificationEntity>(activity => activity.VehicleIdentification)
                    .IncludeRelation<DriverCardEntity>(activity => activity.DriverCard)
                    .GetAll()
                    .ToList()
                    .Where(i => Vehicle.VehicleIdentifications.Any(vi => i.VehicleIdentification.VehicleIdentificationEntityId == vi.VehicleIdentificationId))
                    .ToList();

                var activities = userModifiedOperationTypeEntities
                    .Select(entity => entity.ConvertToBusinessObject()).OrderBy(activity => activity.StartTime)
                    .ThenBy(activity => activity.EndTime)
                    .ToList();

                return activities;
            }
        }

        public void AddRange(ICollection<VehicleSourceGnssPlaceRecord> items)
        {
            if (items == null || !items.Any())
            {
                return;
            }

            var entities = items.Select(item => item.ConvertToEntity()).ToList();

            // The key is zeroed so that each entity is added without the id carried over from its
            // business object.
            entities.ForEach(item => item.VehicleGnssPlaceRecordEntityId = 0);

            _unitOfWork.VehicleGnssPlaceRecords.Add(entities);
        }

        public void UpdateRange(ICollection<VehicleSourceGnssPlaceRecord> items)
        {
            if (items == null || !items.Any())
            {
                return;
            }

            var entities = items.Select(item => item.ConvertToEntity()).ToList();

            // Converted entities are passed to Update one by one, each keeping the key
            // ConvertToEntity gave it.
            foreach (var entity in entities)
            {
                _unitOfWork.VehicleGnssPlaceRecords.Update(entity);
            }
        }

        public void DeleteRange(ICollection<VehicleSourceGnssPlaceRecord> items)
        {
            if (items == null || !items.Any())
            {
                return;
            }

            // GnssPlaceRecordId on each business object is matched against the entity key
            // VehicleGnssPlaceRecordEntityId.
            var idsToDelete = items.Select(x => x.GnssPlaceRecordId).ToList();

            _unitOfWork.VehicleGnssPlaceRecords.DeleteByExpression(x => idsToDelete.Contains(x.VehicleGnssPlaceRecordEntityId));
        }

        public void DeleteOldGnssPlaces(DateTime? timeLimit)
        {
            var vehicleIdentificationIds = Vehicle.VehicleIdentifications.Select(i => i.VehicleIdentificationId).ToList();

            // A vehicle with no identifications deletes nothing.
            if (!vehicleIdentificationIds.Any())
            {
                return;
            }

            // A null limit removes all of the vehicle's records. Otherwise the bound is inclusive:
            // a fix stamped exactly at timeLimit is deleted, unlike Load's exclusive end.
            if (!timeLimit.HasValue)
            {
                _unitOfWork.VehicleGnssPlaceRecords.DeleteByExpression(x => vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
                return;
            }

            _unitOfWork.VehicleGnssPlaceRecords.DeleteByExpression(
                x => x.GnssTimeStamp <= timeLimit
                && vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
        }
    }
}
