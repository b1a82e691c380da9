/*
 * Reads and writes user-modified activities for drivers. Loads project entities into
 * UserModifiedActivityLightDto inside a no-tracking scope, run the query with ToList, convert each
 * DTO to a DriverActivity in memory, and sort by start and then end time. Writes convert
 * DriverActivity objects to entities, stamp the storage's Driver id on them and hand them to the
 * repository. The list-based load and DeleteRange never read Driver. Every other operation does.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class UserModifiedDriverActivityStorage : IUserModifiedActivityStorage, IUserModifiedEventsStorage<DriverActivity>
    {
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Needed for the per-driver operations, which all read Driver.DriverId.
        /// </summary>
        public UserModifiedDriverActivityStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            _unitOfWork = unitOfWork;
            Driver = driver;
        }

        /// <summary>
        /// Driver stays null here, so this instance suits the list-based load and DeleteRange,
        /// which never touch it.
        /// </summary>
        public UserModifiedDriverActivityStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Driver Driver { get; private set; }

        public ICollection<DriverActivity> LoadUserModifiedEvents()
        {
            // Rows are only read and projected, so the context does not need to keep them tracked.
            using (_unitOfWork.SetNoTracking())
            {
                // Projecting inside the query fetches only the listed fields. A missing vehicle
                // identification gives empty registration strings rather than null. The conversion
                // runs on the DTOs after ToList, outside the database query.
                var result = _unitOfWork
                                .UserModifiedDriverActivities
                                .IncludeRelation<VehicleIdentificationEntity>(activity => activity.VehicleIdentification)
                                .GetAll()
                                .Where(e => e.DriverEntityId == Driver.DriverId)
                                .Select(entity => new UserModifiedActivityLightDto()
                                {
                                    DriverActivityEntityId = entity.UserModifiedDriverActivityEntityId,
                                    StartTime = entity.StartTime,
                                    EndTime = entity.EndTime,
                                    Type = entity.Type,
                                    Crew = entity.Crew,
                                    Source = entity.Source,
                                    FerryTrainCrossing = entity.FerryTrainCrossing,
                                    ManualEntry = entity.ManualEntry,
                                    Created = entity.Created,
                                    Modified = entity.Modified,
                                    VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                                    AliasOfRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.AliasOfRegistrationNumber : string.Empty,
                                    RegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.RegistrationNumber : string.Empty,
                                    NotNormalizedRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.NotNormalizedRegistrationNumber : string.Empty,
                                    // set false only for a particular case when we need to determine whether
                                    // a driver card activity has been presented at first hand
                                    DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData
                                }).ToList().Select(entity => entity.ConvertToUserModifiedBusinessObject());

                // Ties on start time are broken by end time. For example, two activities both
                // starting at 08:00 and ending at 09:00 and 08:30 come out with the 08:30 one
                // first.
                return result.OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime).ToList();
            }
        }

        public ICollection<DriverActivity> LoadUserModifiedEvents(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            // Every driver must have a DriverId. Calling Value on a null one throws
            // InvalidOperationException.
            var ids = drivers.Select(d => d.DriverId.Value).ToList();
            using (_unitOfWork.SetNoTracking())
            {
                var result = _unitOfWork
                                .UserModifiedDriverActivities
                                .IncludeRelation<VehicleIdentificationEntity>(activity => activity.VehicleIdentification)
                                .GetAll()
                                .Where(activity => ids.Contains(activity.DriverEntityId))
                                .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                                .Select(entity => new UserModifiedActivityLightDto()
                                {
                                    DriverActivityEntityId = entity.UserModifiedDriverActivityEntityId,
                                    DriverId = entity.DriverEntityId,
                                    StartTime = entity.StartTime,
                                    EndTime = entity.EndTime,
                                    Type = entity.Type,
                                    Crew = entity.Crew,
                                    Source = entity.Source,
                                    FerryTrainCrossing = entity.FerryTrainCrossing,
                                    ManualEntry = entity.ManualEntry,
                                    Created = entity.Created,
                                    Modified = entity.Modified,
                                    VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                                    AliasOfRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.AliasOfRegistrationNumber : string.Empty,
                                    RegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.RegistrationNumber : string.Empty,
                                    NotNormalizedRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.NotNormalizedRegistrationNumber : string.Empty,
                                    DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData
                                })
                               .ToList()
                               .Select(entity => entity.ConvertToUserModifiedBusinessObject());

                return result.OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime).ToList();
            }
        }

        public void AddRange(ICollection<DriverActivity> userModifiedEvects)
        {
            // Null or empty input returns before any driver check. The same holds in UpdateRange
            // and DeleteRange.
            if (userModifiedEvects == null || !userModifiedEvects.Any())
            {
                return;
            }

            // A null DriverId throws InvalidOperationException on the cast. Zero is rejected by
            // the check below.
            ThrowExceptionIfNoDriverExist((int)Driver.DriverId);
            var activitesEntity = userModifiedEvects.Select(activity => activity.ConvertToUserModifiedEntity()).ToList();
            activitesEntity.ForEach(activity => activity.DriverEntityId = (int)Driver.DriverId);
            // Any id carried over from the DriverActivity is cleared, so each entity is added as a
            // new row and reuses no existing key.
            activitesEntity.ForEach(activity => activity.UserModifiedDriverActivityEntityId = 0);
            _unitOfWork.UserModifiedDriverActivities.Add(activitesEntity);
        }

        public void UpdateRange(ICollection<DriverActivity> userModifiedEvects)
        {
            if (userModifiedEvects == null || !userModifiedEvects.Any())
            {
                return;
            }

            ThrowExceptionIfNoDriverExist((int)Driver.DriverId);
            // Conversion is lazy, so each entity is built as the loop reaches it. Unlike AddRange,
            // the id from the conversion is kept and names the row to update.
            var entitesToUpdate = userModifiedEvects.Select(activity => activity.ConvertToUserModifiedEntity());

            foreach (var item in entitesToUpdate)
            {
                // The driver id is overwritten with this storage's driver, whatever the activity
                // held before.
                item.DriverEntityId = (int)Driver.DriverId;
                _unitOfWork.UserModifiedDriverActivities.Update(item);
            }
        }

        public void DeleteRange(ICollection<DriverActivity> userModifiedEvects)
        {
            if (userModifiedEvects == null || !userModifiedEvects.Any())
            {
                return;
            }

            // ActivityId values are matched against the entity key with no driver filter. A
            // matching row is deleted whichever driver owns it.
            var idsToDelete = userModifiedEvects.Select(x => x.ActivityId).ToList();
            _unitOfWork.UserModifiedDriverActivities.DeleteByExpression(x => idsToDelete.Contains(x.UserModifiedDriverActivityEntityId));
        }

        public void DeleteOldDriverActivities(DateTime? timeLimit)
        {
            int driverId = Driver.DriverId.Value;
            // A null limit deletes all of the driver's rows. Otherwise rows ending at or before
            // the limit go. With a midnight limit, an activity ending exactly at midnight is
            // removed, while one ending a minute later stays.
            if (!timeLimit.HasValue)
            {
                _unitOfWork.UserModifiedDriverActivities.DeleteByExpression(x => x.DriverEntityId == driverId);
            }
            else
            {
                _unitOfWork.UserModifiedDriverActivities.DeleteByExpression(x => x.EndTime <= timeLimit && x.DriverEntityId == driverId);
            }
        }

        private void ThrowExceptionIfNoDriverExist(int driverId)
        {
            // Only zero is rejected. Negative ids pass this check.
            if (driverId == 0)
            {
                throw new Exception("W repozytorium brak kierowcy o podamym identyfikatorze");
            }
        }
    }
}
