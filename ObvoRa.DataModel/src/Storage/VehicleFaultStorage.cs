/*
 * Loads vehicle faults for a date window and deletes old ones, in the same way as the event
 * storage but against the fault repository. The loaders select faults through vehicle
 * identification ids or through driver card ids. Each one runs its query and conversion within a
 * no-tracking scope, keeps faults whose begin time lies inclusively between the two dates, and
 * orders them by begin time, then end time. Deletion targets a single vehicle's identifications,
 * optionally limited to faults that ended at or before a given time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Storage
{
    public class VehicleFaultStorage : IVehicleFaultStorage
    {
        /// <summary>
        /// Provides the fault repository for every method; it is set once by the constructor.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public VehicleFaultStorage(IUnitOfWork unitOfWork)
        {
            // Construction fails immediately without a unit of work rather than on a later call.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        public List<VehicleFault> LoadFaults(List<Vehicle> vehicles, DateTime dateFrom, DateTime dateTo)
        {
            // The no-tracking scope covers both the query and the conversion and is disposed on
            // return.
            using (_unitOfWork.SetNoTracking())
            {
                // Collects every identification id of every vehicle; duplicates do not change
                // which faults match.
                var vehicleIds = vehicles.SelectMany(x => x.VehicleIdentifications, (v, z) => z.VehicleIdentificationId);
                // The date test uses begin time only. For dateTo 12:00, a fault beginning at 11:30
                // is kept even if it ends at 14:00.
                var result = _unitOfWork.VehicleFaults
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

                // With no matches, the caller receives a fresh empty list instead of a converted
                // one.
                return result.Count == 0 ? new List<VehicleFault>() : result.Select(x => x.ConvertToBusinessObject()).ToList();
            }
        }

        public List<VehicleFault> LoadFaults(List<Driver> drivers, DateTime dateFrom, DateTime dateTo)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Uses each driver's cards, so faults recorded under any card of that driver are
                // found.
                var driverCardIds = drivers.SelectMany(x => x.DriverCards, (v, z) => z.DriverCardId);
                // Loads the card and its driver alongside the identification for conversion.
                var result = _unitOfWork.VehicleFaults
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

                return result.Count == 0 ? new List<VehicleFault>() : result.Select(x => x.ConvertToBusinessObject()).ToList();
            }
        }

        public void DeleteOldFaults(Vehicle vehicle, DateTime? timeLimit)
        {
            // Materialized so the delete expression works against a fixed list of ids.
            var vehicleIdentificationIds = vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId).ToList();

            // Nothing is deleted for a vehicle that has no identifications.
            if (!vehicleIdentificationIds.Any())
            {
                return;
            }

            // Without a limit, every fault of the vehicle is removed, whatever its times.
            if (timeLimit == null)
            {
                _unitOfWork.VehicleFaults.DeleteByExpression(x => vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
            }
            else
            {
                // Faults whose EndTime equals the limit are removed as well, because the
                // comparison is less than or equal.
                _unitOfWork.VehicleFaults.DeleteByExpression(x => x.EndTime <= timeLimit && vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
            }
        }
    }
}
