/*
 * Loads vehicle events from the unit of work for a date window, selected either through vehicles
 * (by their identification ids) or through drivers (by their driver card ids), and converts the
 * rows into business objects. Both loaders query and convert inside one no-tracking scope, filter
 * on begin time inclusively at both ends, and sort by begin time, then end time. Deletion gathers
 * one vehicle's identification ids and removes its events, either all of them or only those that
 * ended by a cutoff.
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

namespace ObvoRa.DataModel.Storage
{
    public class VehicleEventStorage : IVehicleEventStorage
    {
        /// <summary>
        /// Supplies the event repository and the no-tracking scope, and is shared by every call on
        /// this instance.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public VehicleEventStorage(IUnitOfWork unitOfWork)
        {
            // Rejecting null here lets the other methods use the field without checks.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        public List<VehicleEvent> LoadEvents(List<Vehicle> vehicles, DateTime dateFrom, DateTime dateTo)
        {
            // The query runs and the results are converted inside this block, before the scope is
            // disposed.
            using (_unitOfWork.SetNoTracking())
            {
                // Flattens each vehicle's identifications into one id sequence, so a vehicle with
                // two identifications adds two ids; an empty vehicle list matches no events.
                var vehicleIds = vehicles.SelectMany(x => x.VehicleIdentifications, (v, z) => z.VehicleIdentificationId);

                // Only begin time is bounded, so with dateFrom 08:00 and dateTo 10:00, an event
                // starting at 10:00 and ending at 11:00 is still returned. Events with equal start
                // times come out with the earlier end first.
                var result = _unitOfWork.VehicleEvents
                            .IncludeRelation(x => x.VehicleIdentification)
                            .GetAll()
                            .Where(
                                    x => x.BeginTime >= dateFrom &&
                                         x.BeginTime <= dateTo &&
                                         vehicleIds.Contains(x.VehicleIdentificationEntityId)
                                  )
                            .OrderBy(x => x.BeginTime)
                            .ThenBy(y => y.EndTime)
                            .ToList();

                // Returns a new empty list when nothing matched; otherwise it converts each entity
                // and keeps the sorted order.
                return result.Count == 0 ? new List<VehicleEvent>() : result.Select(x => x.ConvertToBusinessObject()).ToList();
            }
        }

        public List<VehicleEvent> LoadEvents(List<Driver> drivers, DateTime dateFrom, DateTime dateTo)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Events are matched by the driver card recorded on the event, not by vehicle.
                var driverCardIds = drivers.SelectMany(x => x.DriverCards, (v, z) => z.DriverCardId);
                // The card and its driver are included as well as the identification, so the
                // converted objects can carry driver data.
                var result = _unitOfWork.VehicleEvents
                            .IncludeRelation(x => x.VehicleIdentification)
                            .IncludeRelation(x => x.DriverCard)
                            .IncludeRelation(x => x.DriverCard.Driver)
                            .GetAll()
                            .Where(
                                    x => x.BeginTime >= dateFrom &&
                                         x.BeginTime <= dateTo &&
                                         driverCardIds.Contains(x.DriverCardEntityId.Value)
                                  )
                            .OrderBy(x => x.BeginTime)
                            .ThenBy(y => y.EndTime)
                            .ToList();

                return result.Count == 0 ? new List<VehicleEvent>() : result.Select(x => x.ConvertToBusinessObject()).ToList();
            }
        }

        public void DeleteOldEvents(Vehicle vehicle, DateTime? timeLimit)
        {
            // The ids are built into a list once, before they are used in the delete expression.
            var vehicleIdentificationIds = vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId).ToList();

            // A vehicle without identifications leaves the repository untouched.
            if (!vehicleIdentificationIds.Any())
            {
                return;
            }

            if (timeLimit == null)
            {
                _unitOfWork.VehicleEvents.DeleteByExpression(x => vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
            }
            else
            {
                // The cutoff is inclusive: an event ending exactly at timeLimit is deleted.
                _unitOfWork.VehicleEvents.DeleteByExpression(x => x.EndTime <= timeLimit && vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
            }
        }
    }
}
