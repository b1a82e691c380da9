using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Reads and writes out-of-scope periods through the unit of work. Vehicle loads match on
    /// registration number, driver loads on card number; deletes match on vehicle identification
    /// id.
    /// </summary>
    public class VehicleOutOfScopeStorage : IVehicleOutOfScopeStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public VehicleOutOfScopeStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public void Update(List<VehicleSourceOutOfScope> itemsToUpdate)
        {
            var idsToLoad = itemsToUpdate.Select(x => x.OutOfScopeId).ToList();
            // Entities are loaded tracked and only their DriverCardEntityId is changed; nothing is
            // written here, so the change persists only when the unit of work saves.
            var existing = _unitOfWork.VehicleOutOfScopes.GetAll().Where(x => idsToLoad.Contains(x.VehicleOutOfScopeEntityId)).ToList()
                .ToDictionary(x => x.VehicleOutOfScopeEntityId);
            foreach (var item in itemsToUpdate)
            {
                // Ids with no stored row are skipped. A duplicate id in the input has its card
                // applied in input order, the last one winning.
                if (existing.ContainsKey(item.OutOfScopeId))
                {
                    existing[item.OutOfScopeId].DriverCardEntityId = item.DriverCardId;
                }
            }
        }

        public void UpdateRange(List<VehicleSourceOutOfScope> itemsToUpdate)
        {
            // Replaces the stored rows with the converted items, not only the driver card field as
            // Update does.
            var entities = itemsToUpdate.ConvertToEntity().ToList();
            _unitOfWork.VehicleOutOfScopes.Update(entities);
        }


        public void UpdateDriver(List<VehicleSourceOutOfScope> outOfScopes, Driver driver)
        {
            if (outOfScopes == null || !outOfScopes.Any())
            {
                return;
            }

            // The property name is taken from an expression so a rename of DriverCardEntityId
            // follows into the bulk update instead of breaking a string.
            string driverCardIdProperty = ExpressionExtender.GetPropertyName(() => new VehicleOutOfScopeEntity().DriverCardEntityId);
            // A driver with no valid card gets null written; every listed period is still
            // updated, leaving it with no card link.
            var newDriverCardId = driver.LastValidDriverCard?.DriverCardId;
            var entityIds = outOfScopes.Select(x => x.OutOfScopeId).ToList();
            // Ids are sent in batches of 500 so each bulk update carries a bounded id list; 1,200
            // ids run as 500, 500 and 200.
            var limit = 500;
            while (entityIds.Any())
            { 
                var toUpdateIds = entityIds.Take(limit).ToList();
                // Skip builds a new list each pass, so the loop ends once every id has gone into a
                // batch.
                entityIds = entityIds.Skip(limit).ToList();
                _unitOfWork.VehicleOutOfScopes.UpdateByExpression(x => toUpdateIds.Contains(x.VehicleOutOfScopeEntityId),
                    driverCardIdProperty,
                    newDriverCardId);
            }
        }

        /// <summary>
        /// Loads the list of all out of scopes belonging to the vehicle by its vehicle identifications.
        /// </summary>
        /// <returns>The full list of vehicle out of scopes belonging to the vehicle.</returns>
        public ICollection<VehicleSourceOutOfScope> Load(Vehicle vehicle)
        {
            // Matching is by registration number, so a period recorded under any registration the
            // vehicle has held is returned.
            var registrationNumbers = vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber.Value).ToList();
            return _unitOfWork.VehicleOutOfScopes
                .IncludeRelation(activity => activity.VehicleIdentification)
                .IncludeRelation(activity => activity.DriverCard)
                .GetAll()
                .Where(activity => registrationNumbers.Contains(activity.VehicleIdentification.RegistrationNumber))
                .OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime)
                .ToList()
                .ConvertToBusinessObject();
            }

        /// <summary>
        /// Loads the list of all out of scopes belonging to the vehicle by its vehicle identifications.
        /// </summary>
        /// <returns>The full list of vehicle out of scopes belonging to the vehicle and out of scope were in the given timerange</returns>
        public ICollection<VehicleSourceOutOfScope> Load(Vehicle vehicle, DateTime startDate, DateTime endDate)
        {
            // Loaded rows are read-only snapshots; changes to them are not saved by the unit of
            // work.
            using (_unitOfWork.SetNoTracking())
            {
                var registrationNumbers = vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber.Value).ToList();
                return _unitOfWork.VehicleOutOfScopes
                    .IncludeRelation(activity => activity.VehicleIdentification)
                    .IncludeRelation(activity => activity.DriverCard)
                    .GetAll()
                    .Where(activity => registrationNumbers.Contains(activity.VehicleIdentification.RegistrationNumber))
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                    .OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime)
                    .ToList()
                    .ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Loads the list of all out of scopes belonging to the vehicles by its vehicle identifications.
        /// </summary>
        /// <returns>The full list of vehicle out of scopes belonging to the vehicle.</returns>
        public ICollection<VehicleSourceOutOfScope> Load(List<Vehicle> vehicles)
        {
            // Periods from all given vehicles come back in one list ordered by time, not grouped
            // by vehicle.
            var registrationNumbers = vehicles.SelectMany(v => v.VehicleIdentifications).Select(i => i.RegistrationNumber.Value).ToList();
            return _unitOfWork.VehicleOutOfScopes
                .IncludeRelation(activity => activity.VehicleIdentification)
                .IncludeRelation(activity => activity.DriverCard)
                .GetAll()
                .Where(activity => registrationNumbers.Contains(activity.VehicleIdentification.RegistrationNumber))
                .OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime)
                .ToList()
                .ConvertToBusinessObject();
            }

        /// <summary>
        /// Load the list of all out of scopes made by the driver according to its active and archived cards.
        /// </summary>
        /// <returns>The full list of out of scopes made by the driver.</returns>
        public ICollection<VehicleSourceOutOfScope> Load(Driver driver)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Every card of the driver is included, so periods from archived cards are
                // returned too.
                var cardNumbers = driver.DriverCards.Select(i => i.CardNumber.Value).ToList();
                return _unitOfWork.VehicleOutOfScopes
                    .IncludeRelation(activity => activity.VehicleIdentification)
                    .IncludeRelation(activity => activity.DriverCard)
                    .GetAll()
                    .Where(activity => cardNumbers.Contains(activity.DriverCard.CardNumber))
                    .OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime)
                    .Select(x => new VehicleSourceOutOfScopeLightDto()
                    {
                        OutOfScopeId = x.VehicleOutOfScopeEntityId,
                        StartTime = x.StartTime,
                        EndTime = x.EndTime,
                        VehicleIdentificationId = x.VehicleIdentificationEntityId,
                        RegistrationNumber = x.VehicleIdentification.RegistrationNumber,
                        AliasOfRegistrationNumber = x.VehicleIdentification.AliasOfRegistrationNumber,
                        NotNormalizedRegistrationNumber = x.VehicleIdentification.NotNormalizedRegistrationNumber,
                        DriverCardId = x.DriverCardEntityId,
                        DriverCardNumber = x.DriverCard != null ? x.DriverCard.CardNumber : string.Empty,
                        CardIssuingNationCode = x.DriverCard != null ? x.DriverCard.CardIssuingNationCode : (int?)null,
                    })
                    .ToList()
                    .ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Load the list of all out of scopes made by the drivers according to its active and archived cards.
        /// </summary>
        /// <returns>The full list of out of scopes made by the driver in the given timerange</returns>
        public ICollection<VehicleSourceOutOfScope> Load(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Periods of all given drivers are merged into one list ordered by time.
                var cardNumbers = drivers.SelectMany(d => d.DriverCards.Select(i => i.CardNumber.Value)).ToList();
                return _unitOfWork.VehicleOutOfScopes
                    .IncludeRelation(activity => activity.VehicleIdentification)
                    .IncludeRelation(activity => activity.DriverCard)
                    .GetAll()
                    .Where(activity => cardNumbers.Contains(activity.DriverCard.CardNumber))
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                    .OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime)
                    .Select(x => new VehicleSourceOutOfScopeLightDto()
                    {
                        OutOfScopeId = x.VehicleOutOfScopeEntityId,
                        StartTime = x.StartTime,
                        EndTime = x.EndTime,
                        DriverId = x.DriverCard.DriverEntityId,
                        VehicleIdentificationId = x.VehicleIdentificationEntityId,
                        RegistrationNumber = x.VehicleIdentification.RegistrationNumber,
                        AliasOfRegistrationNumber = x.VehicleIdentification.AliasOfRegistrationNumber,
                        NotNormalizedRegistrationNumber = x.VehicleIdentification.NotNormalizedRegistrationNumber,
                        DriverCardId = x.DriverCardEntityId,
                        CardIssuingNationCode = x.DriverCard != null ? x.DriverCard.CardIssuingNationCode : (int?)null,
                        DriverCardNumber = x.DriverCard != null ? x.DriverCard.CardNumber : string.Empty,
                    })
                    .ToList()
                    .ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Deletes the out of scope elements of a vehicle, optionally only those which ended at or before the given time limit.
        /// </summary>
        /// <param name="vehicle">The vehicle the out of scopes belong.</param>
        /// <param name="timeLimit">The time limit; when not set, all out of scopes of the vehicle are deleted.</param>
        public void DeleteOldOutOfScopes(Vehicle vehicle, DateTime? timeLimit)
        {
            var vehicleIdentificationIds = vehicle.VehicleIdentifications.Select(i => i.VehicleIdentificationId).ToList();
            // A vehicle with no identifications deletes nothing; this also keeps an empty id list
            // out of the delete expression.
            if (!vehicleIdentificationIds.Any())
            {
                return;
            }

            // No time limit means every period of the vehicle is deleted, whatever its end time.
            if (!timeLimit.HasValue)
            {
                _unitOfWork.VehicleOutOfScopes.DeleteByExpression(x => vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
                return;
            }

            // The limit is inclusive: a period ending exactly at timeLimit is deleted.
            _unitOfWork.VehicleOutOfScopes.DeleteByExpression(x => x.EndTime <= timeLimit
                && vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
        }
    }
}
