/*
 * Stores out-of-scope periods that a user has edited, keyed by driver id rather than by card.
 * Loads run in a no-tracking scope, materialise the entities and convert each to an OutOfScope.
 * Writes convert back with ConvertToUserModifiedEntity and stamp the bound driver's id before
 * handing the entities to the unit of work. Methods that read Driver need the two-argument
 * constructor, while AddRange and DeleteRange also run without a bound driver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class UserModifiedOutOfScopeStorage : IUserModifiedEventsStorage<OutOfScope>
    {
        private readonly IUnitOfWork _unitOfWork;

        public UserModifiedOutOfScopeStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            _unitOfWork = unitOfWork;

            this.Driver = driver;
        }

        public UserModifiedOutOfScopeStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
        public Driver Driver { get; private set; }
        public ICollection<OutOfScope> LoadUserModifiedEvents()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // A driver with no id maps to 0, so the filter compares against 0 instead of
                // throwing.
                var driverId = Driver.DriverId ?? 0;
                return _unitOfWork.UserModifiedOutOfScopes.GetAll()
                    .Where(outOfScope => outOfScope.DriverEntityId == driverId)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
            }
        }
        public ICollection<OutOfScope> LoadUserModifiedEvents(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            // Value throws if any given driver has no id. The ids are collected before the
            // no-tracking scope opens.
            var ids = drivers.Select(d => d.DriverId.Value).ToList();
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.UserModifiedOutOfScopes.GetAll()
                    .Where(a => ids.Contains(a.Driver.DriverEntityId))
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
            }
        }
        public void AddRange(ICollection<OutOfScope> userModifiedEvents)
        {
            if (Driver != null)
            {
                // With a bound driver, a null id throws on the cast and an id of 0 raises the
                // exception below, before anything is converted.
                ThrowExceptionIfNoDriverExist((int)Driver.DriverId);
            }
            var entities = userModifiedEvents.Select(outOfScope => outOfScope.ConvertToUserModifiedEntity()).ToList();
            if (Driver != null)
            {
                // Without a bound driver, each entity keeps whatever driver id the conversion gave
                // it.
                entities.ForEach(activity => activity.DriverEntityId = (int)Driver.DriverId);
            }

            // Every entity's id is reset to 0 before Add, so ids carried by the incoming events
            // are not passed on.
            entities.ForEach(activity => activity.UserModifiedOutOfScopeEntityId = 0);

            _unitOfWork.UserModifiedOutOfScopes.Add(entities);
        }
        public void UpdateRange(ICollection<OutOfScope> userModifiedEvents)
        {
            // Unlike AddRange, this requires a bound driver with a non-zero id, and every updated
            // entity is reassigned to that driver.
            ThrowExceptionIfNoDriverExist((int)Driver.DriverId);
            foreach (var entity in userModifiedEvents.Select(activity => activity.ConvertToUserModifiedEntity()))
            {
                entity.DriverEntityId = (int)Driver.DriverId;

                _unitOfWork.UserModifiedOutOfScopes.Update(entity);
            }
        }
        public void DeleteRange(ICollection<OutOfScope> userModifiedEvents)
        {
            // Events with an id of 0 or less are skipped. For example, ids 5, 0 and 7 delete rows
            // 5 and 7, and an empty list deletes nothing.
            var idsToDelete = userModifiedEvents.Where(x => x.OutOfScopeId > 0).Select(x => x.OutOfScopeId).ToList();
            _unitOfWork.UserModifiedOutOfScopes.DeleteByExpression(x => idsToDelete.Contains(x.UserModifiedOutOfScopeEntityId));
        }
        public void DeleteOldOutOfScopes(DateTime? timeLimit)
        {
            // Value throws if the bound driver has no id. A null limit removes all of the driver's
            // rows; otherwise only rows ending at or before the limit are removed.
            int driverId = Driver.DriverId.Value;
            if (!timeLimit.HasValue)
                _unitOfWork.UserModifiedOutOfScopes.DeleteByExpression(x => x.DriverEntityId == driverId);
            else
                _unitOfWork.UserModifiedOutOfScopes.DeleteByExpression(x => x.EndTime <= timeLimit && x.DriverEntityId == driverId);
        }
        /// <summary>
        /// Only 0 counts as missing, so any other id, including a negative one, passes.
        /// </summary>
        private void ThrowExceptionIfNoDriverExist(int driverId)
        {
            if (driverId == 0)
            {
                throw new Exception("W repozytorium brak kierowcy o podamym identyfikatorze");
            }
        }
    }
}
