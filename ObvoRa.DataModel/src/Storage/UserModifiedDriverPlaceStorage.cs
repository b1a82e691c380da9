/*
 * Stores user-modified driver places, converting business objects to entities on write and back on
 * read, with reads run inside the no-tracking scope. The instance's Driver supplies the id that
 * the single-driver load, the adds, the updates and the old-row deletion filter on or stamp onto
 * each entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Enums;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class UserModifiedDriverPlaceStorage : IUserModifiedEventsStorage<DriverPlace>
    {
        private readonly IUnitOfWork _unitOfWork;
        public Driver Driver { get; private set; }

        public UserModifiedDriverPlaceStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            _unitOfWork = unitOfWork;
            Driver = driver;
        }

        /// <summary>
        /// Leaves Driver null, so only the driver-list load and DeleteRange, which never read it,
        /// suit this instance.
        /// </summary>
        public UserModifiedDriverPlaceStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public ICollection<DriverPlace> LoadUserModifiedEvents()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // A driver whose DriverId is null is looked up with id 0.
                var driverId = Driver.DriverId ?? 0;

                // ToList before Select makes ConvertToBusinessObject run on loaded entities
                // instead of inside the query.
                return _unitOfWork.UserModifiedDriverPlaces.GetAll()
                    .Where(dp => dp.DriverEntityId == driverId)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject()).ToList();
            }
        }

        public ICollection<DriverPlace> LoadUserModifiedEvents(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            // DriverId.Value requires every listed driver to have an id.
            var ids = drivers.Select(d => d.DriverId.Value).ToList();
            using (_unitOfWork.SetNoTracking())
            {
                // Keeps places overlapping the range with edges excluded: for 10:00–12:00, a place
                // 08:00–10:00 is dropped and 09:00–10:30 is kept.
                return _unitOfWork.UserModifiedDriverPlaces.GetAll()
                    .Where(a => ids.Contains(a.Driver.DriverEntityId))
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject()).ToList();
            }
        }

        public void AddRange(ICollection<DriverPlace> userModifiedEvents)
        {
            // Adding needs a driver id, and id 0 is rejected with an exception.
            ThrowExceptionIfNoDriverExist((int)Driver.DriverId);

            var entitiesToAdd = userModifiedEvents
                .Select(outOfScope => outOfScope.ConvertToUserModifiedEntity()).ToList();

            entitiesToAdd.ForEach(activity => activity.DriverEntityId = (int)Driver.DriverId);
            // Zeroing the key stops any added entity from carrying a key copied from its business
            // object.
            entitiesToAdd.ForEach(activity => activity.UserModifiedDriverPlaceEntityId = 0);

            _unitOfWork.UserModifiedDriverPlaces.Add(entitiesToAdd);
        }

        public void UpdateRange(ICollection<DriverPlace> userModifiedEvents)
        {
            ThrowExceptionIfNoDriverExist((int) Driver.DriverId);

            var entitiesToUpdate = userModifiedEvents
                    .Select(activity => activity.ConvertToUserModifiedEntity()).ToList();

            // Unlike AddRange, each entity keeps the key from its business object so Update
            // targets that stored row; only the driver id is overwritten.
            foreach (var dActEntity in entitiesToUpdate)
            {
                dActEntity.DriverEntityId = (int)Driver.DriverId;
                _unitOfWork.UserModifiedDriverPlaces.Update(dActEntity);
            }
        }

        public void DeleteRange(ICollection<DriverPlace> userModifiedEvents)
        {
            // Only positive PlaceIds are deleted, e.g. ids 0, 5 and 7 delete rows 5 and 7.
            var idsToDelete = userModifiedEvents.Where(x => x.PlaceId > 0)
                .Select(x => x.PlaceId)
                .ToList();

            _unitOfWork.UserModifiedDriverPlaces
                .DeleteByExpression(x => idsToDelete.Contains(x.UserModifiedDriverPlaceEntityId));
        }

        public void DeleteOldDriverPlaces(DateTime? timeLimit)
        {
            var driverId = Driver.DriverId.Value;

            // A null limit deletes all of the driver's places; otherwise only those ending at or
            // before the limit.
            if (timeLimit is null)
            {
                _unitOfWork.UserModifiedDriverPlaces
                    .DeleteByExpression(x => x.DriverEntityId == driverId);
            }
            else
            {
                _unitOfWork.UserModifiedDriverPlaces
                    .DeleteByExpression(x => x.EndTime <= timeLimit && x.DriverEntityId == driverId);
            }
        }

        private void ThrowExceptionIfNoDriverExist(int driverId)
        {
            if (driverId == 0)
                throw new Exception("W repozytorium brak kierowcy o podamym identyfikatorze");
        }
    }
}
