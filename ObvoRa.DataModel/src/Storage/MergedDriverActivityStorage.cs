/*
 * Keeps the stored merged driver activities in step with a driver's freshly merged list, and finds
 * co-drivers who shared a vehicle with a driver over a time span. The save path converts the
 * business activities to entities, diffs them against what is stored for all of the driver's
 * cards, adds the new ones and deletes the stale ones in batches. Co-driver lookups read two
 * sources, merged driver activities and vehicle activities, using the same overlap and type
 * filters, and join the results. Reads run under the unit of work's no-tracking scope.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    public class MergedDriverActivityStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public MergedDriverActivityStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// The comparer decides which rows are new or stale. For example, if the new list holds A
        /// and B and storage holds B and C, then A is added, C is deleted and B is left as it is.
        /// </summary>
        public void SaveChangedMergedActivities(Driver driver,
            List<DriverActivity> mergedActivities)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var driverCardIds = driver.DriverCards
                    .Select(x => x.DriverCardId)
                    .ToList();
                // Every new entity is tagged with the driver's last valid card, while stored rows
                // are fetched for all of the driver's cards.
                var newer = mergedActivities.ConvertAll(x => x.ConvertToMergedEntity(driver.LastValidDriverCard.DriverCardId));
                var current = _unitOfWork.MergedDriverActivities.GetAll().Where(x => driverCardIds.Contains(x.DriverCardEntityId))
                    .ToList();
                var toSave = newer.Except(current, new MergedActivitiesComparer()).ToList();
                var toDelete = current.Except(newer, new MergedActivitiesComparer()).ToList();
                _unitOfWork.MergedDriverActivities.Add(toSave.ToList());
                DeleteRange(toDelete);
            }
        }

        /// <summary>
        /// Deletes by id in chunks of at most 5000, so 12000 ids give three deletes of 5000, 5000
        /// and 2000. An empty list issues no delete.
        /// </summary>
        private void DeleteRange(List<MergedDriverActivityEntity> deletedMergedActivities)
        {
            var toDelete = deletedMergedActivities.Select(x => x.MergedDriverActivityEntityId).ToList();
            while (toDelete.Any())
            {
                var limitedIdsToDelete = toDelete.Take(5000).ToList();
                _unitOfWork.MergedDriverActivities.DeleteByExpression(x => limitedIdsToDelete.Contains(x.MergedDriverActivityEntityId));
                toDelete = toDelete.Skip(5000).ToList();
            }
        }

        public void DeleteAllMergedActivities(Driver driver)
        {
            var cardIds = driver.DriverCards.Select(i => i.DriverCardId).ToList();
            // A driver with no cards returns here, so no delete query is run.
            if (!cardIds.Any())
            {
                return;
            }
            _unitOfWork.MergedDriverActivities.DeleteByExpression(x => cardIds.Any(y => y == x.DriverCardEntityId));
        }

        public bool ExistsAnyActivities()
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.MergedDriverActivities.GetAll().Any();
            }
        }

        /// <summary>
        /// Returns no one when the vehicle identification is 0. Otherwise it returns the drivers,
        /// other than the given one, whose activities on that vehicle overlap the period. Distinct
        /// is applied to each source on its own, so a driver found in both sources appears twice.
        /// </summary>
        public List<Driver> LoadCoDriversInPeriod(DateTime startTime, DateTime endTime, Driver driver, int vehicleIdentificationId)
        {
            if (vehicleIdentificationId == 0)
            {
                return new List<Driver>();
            }
            var driverEntityId = driver.DriverId.Value;

            using (_unitOfWork.SetNoTracking())
            {
                var coDriversEntities = GetQueryForCoDriver(vehicleIdentificationId, startTime, endTime)
                .Where(x => x.DriverCard.DriverEntityId != driverEntityId)
                .Select(x => x.DriverCard.Driver)
                .Distinct()
                .ToList()
                .ConvertAll(x => x.ConvertToBusinessObject());

                coDriversEntities.AddRange(GetQueryForVehicleCoDriver(vehicleIdentificationId, startTime, endTime)
                    .Where(x => x.DriverCard.DriverEntityId != driverEntityId)
                    .Select(x => x.DriverCard.Driver)
                    .Distinct()
                    .ToList()
                    .ConvertAll(x => x.ConvertToBusinessObject()));

                return coDriversEntities;
            }
        }

        /// <summary>
        /// Same as the overload above, but co-drivers are chosen by the opposite tachograph slot
        /// instead of by excluding a driver.
        /// </summary>
        public List<Driver> LoadCoDriversInPeriod(DateTime startTime, DateTime endTime, DriverActivity.TachoSlot slot, int vehicleIdentificationId)
        {
            if (vehicleIdentificationId == 0)
            {
                return new List<Driver>();
            }
            // Driver slot maps to stored slot 1, and any other slot maps to 0.
            int coDriverSlot = slot != DriverActivity.TachoSlot.Driver ? 0 : 1;
            using (_unitOfWork.SetNoTracking())
            {
                var coDriversEntities = GetQueryForCoDriver(vehicleIdentificationId, startTime, endTime)
                    .Where(x => x.Slot == coDriverSlot)
                    .Select(x => x.DriverCard.Driver)
                    .Distinct()
                    .ToList()
                    .ConvertAll(x => x.ConvertToBusinessObject());

                coDriversEntities.AddRange(GetQueryForVehicleCoDriver(vehicleIdentificationId, startTime, endTime)
                    .Where(x => x.Slot == coDriverSlot)
                    .Select(x => x.DriverCard.Driver)
                    .Distinct()
                    .ToList()
                    .ConvertAll(x => x.ConvertToBusinessObject()));

                return coDriversEntities;
            }
        }

        /// <summary>
        /// An activity counts when it overlaps the period, as in EndTime &gt; start and StartTime
        /// &lt; end. For example, 10:00–11:00 matches 10:30–12:00, but an activity ending exactly
        /// at start does not. SlotOut rows are excluded, and Unknown rows are excluded only when
        /// they are manual entries.
        /// </summary>
        private IQueryable<MergedDriverActivityEntity> GetQueryForCoDriver(int vehicleIdentificationId, DateTime startTime, DateTime endTime)
        {
            return _unitOfWork.MergedDriverActivities
                .IncludeRelation(x => x.DriverCard)
                .IncludeRelation(x => x.DriverCard.Driver)
                .GetAll()
                .Where(x => ((x.Type != (int)DriverActivity.TachoActivityType.Unknown || x.ManualEntry == false) && x.Type != (int)DriverActivity.TachoActivityType.SlotOut) && x.VehicleIdentificationEntityId == vehicleIdentificationId && x.EndTime > startTime && x.StartTime < endTime);
        }

        /// <summary>
        /// Adds to the co-driver filter two more rules: rows must have a card, and rows whose
        /// EndTime is DateTime.MaxValue are left out.
        /// </summary>
        private IQueryable<VehicleActivityEntity> GetQueryForVehicleCoDriver(int vehicleIdentificationId, DateTime startTime, DateTime endTime)
        {
            return _unitOfWork.VehicleActivities
                .IncludeRelation(x => x.DriverCard)
                .IncludeRelation(x => x.DriverCard.Driver)
                .GetAll()
                .Where(x => (x.Type != (int)DriverActivity.TachoActivityType.Unknown || x.ManualEntry == false)
                    && x.Type != (int)DriverActivity.TachoActivityType.SlotOut
                    && x.DriverCardEntityId != null && x.VehicleIdentificationEntityId == vehicleIdentificationId
                    && x.EndTime < DateTime.MaxValue && x.EndTime > startTime && x.StartTime < endTime);
        }

        /// <summary>
        /// Returns the first co-driver found for the activity's period and slot, or null when there
        /// is none.
        /// </summary>
        public Driver LoadCoDriver(DriverActivity driverActivity)
        {
            return LoadCoDriversInPeriod(driverActivity.StartTime, driverActivity.EndTime, driverActivity.Slot, driverActivity.VehicleIdentificationId).FirstOrDefault();
        }

        /// <summary>
        /// Returns distinct driver ids whose merged activities reference any identification of the
        /// given vehicles. A null identification is compared as -1.
        /// </summary>
        public List<int> GetDriversForVehicles(List<Vehicle> vehicles)
        {
            var vehiclesIdentificationIds = vehicles
                .SelectMany(x => x.VehicleIdentifications)
                .Select(x => x.VehicleIdentificationId)
                .ToList();
            return _unitOfWork.MergedDriverActivities.GetAll()
                .Where(x => vehiclesIdentificationIds.Contains(x.VehicleIdentificationEntityId ?? -1))
                .Select(x => x.DriverCard.DriverEntityId)
                .Distinct()
                .ToList();
        }

        private class MergedActivitiesComparer : IEqualityComparer<MergedDriverActivityEntity>
        {
            /// <summary>
            /// A null x equals only a null y. Otherwise equality and hashing go to the entity's own
            /// methods, which must agree for Except to work.
            /// </summary>
            public bool Equals(MergedDriverActivityEntity x, MergedDriverActivityEntity y)
            {
                if (x == null)
                {
                    return y == null;
                }
                return x.Equals(y, true);
            }

            public int GetHashCode(MergedDriverActivityEntity obj)
            {
                return obj.GetHashCodeWithoutDriverCard();
            }
        }
    }
}
