/*
 * Reads, adds, updates and deletes one driver's activity records through a shared unit of work,
 * converting between stored entities and business objects. Reads pick activities whose card number
 * matches any of the driver's cards and return them sorted by start time, then end time. Adds and
 * updates link every entity to the driver's last valid card and throw when the driver id is 0.
 * Add, update and delete only stage changes on the activity repository; nothing here commits them.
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
    public class DriverSourceActivityStorage : IUserModifiedEventsStorage<Containers.DriverActivity.DriverActivity> 
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverSourceActivityStorage(IUnitOfWork unitOfWork, Containers.Driver.Driver driver)
        {
            _unitOfWork = unitOfWork;
            Driver = driver;
        }

        public Containers.Driver.Driver Driver { get; private set; }

        public ICollection<Containers.DriverActivity.DriverActivity> LoadUserModifiedEvents()
        {
            // Every card the driver holds counts, so a driver with cards A and B gets activities
            // recorded on either card.
            var cardNumbers = Driver.DriverCards.Select(i => i.CardNumber.Value).ToList();

            // The no-tracking setting lasts until the using block ends, so the entities read
            // inside it are not tracked by the unit of work.
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.DriverActivities.IncludeRelation(activity => activity.VehicleIdentification)
                    .IncludeRelation(activity => activity.DriverCard)
                    .GetAll()
                    .Where(i => cardNumbers.Contains(i.DriverCard.CardNumber))
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .OrderBy(activity => activity.StartTime)
                    .ThenBy(activity => activity.EndTime)
                    .ToList();
            }
        }

        public void AddRange(ICollection<Containers.DriverActivity.DriverActivity> driverActivities)
        {
            // Null or empty input does nothing and skips the driver check.
            if (driverActivities == null || !driverActivities.Any()) return;

            ThrowExceptionIfNoDriverExist(Driver.DriverId);

            // If the driver has no last valid card, the entities get card id 0.
            var driverCardId = Driver.LastValidDriverCard?.DriverCardId ?? 0;

            var entitycollection = driverActivities
                .Select(activity => activity.ConvertToEntity(driverCardId))
                .ToList();

            // The key copied from each business object is cleared before the entities are added.
            entitycollection.ForEach(activity => activity.DriverActivityEntityId = 0);

            _unitOfWork.DriverActivities.Add(entitycollection);
        }

        public void UpdateRange(ICollection<Containers.DriverActivity.DriverActivity> driverActivities)
        {
            if (driverActivities == null || !driverActivities.Any()) return;

            ThrowExceptionIfNoDriverExist(Driver.DriverId);

            var driverCardEntityId = Driver.LastValidDriverCard?.DriverCardId ?? 0;

            var entitycollection = driverActivities
                .Select(activity => activity.ConvertToEntity(driverCardEntityId))
                .ToList();

            foreach (var activityEntity in entitycollection)
            {
                _unitOfWork.DriverActivities.Update(activityEntity);
            }
        }       

        public void DeleteRange(ICollection<Containers.DriverActivity.DriverActivity> driverActivities)
        {
            if (driverActivities == null || !driverActivities.Any()) return;

            var idsToDelete = driverActivities.Select(x => x.ActivityId).ToList();
            // Deletion matches on activity id only and, unlike add and update, does not check the
            // driver id.
            _unitOfWork.DriverActivities.DeleteByExpression(x => idsToDelete.Contains(x.DriverActivityEntityId));
        }

        private void ThrowExceptionIfNoDriverExist(int driverId)
        {
            // A driver id of 0 counts as no driver in the repository and raises a plain Exception.
            if (driverId == 0)
                throw new Exception("W repozytorium brak kierowcy o podamym identyfikatorze");
        }
    }
}
