/*
 * Loads and stages changes to one driver's card activity records through a shared unit of work.
 * Loading picks records whose card number matches any of the driver's cards and converts the whole
 * list in one call. Add, update and delete turn business objects into entities and pass them to
 * the card activity repository without committing. Add and update throw when the driver id is 0,
 * but delete does not check it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage
{
    public class DriverSourceCardStorage : IUserModifiedEventsStorage<DriverCardActivity>
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverSourceCardStorage(IUnitOfWork unitOfWork, Containers.Driver.Driver driver)
        {
            _unitOfWork = unitOfWork;
            Driver = driver;
        }

        public Containers.Driver.Driver Driver { get; private set; }

        public ICollection<DriverCardActivity> LoadUserModifiedEvents()
        {
            var cardNumbers = Driver.DriverCards.Select(i => i.CardNumber.Value).ToList();

            // The card relation is included because the filter reads its card number. Unlike the
            // driver activity load, this query runs outside a no-tracking scope and the result is
            // not sorted.
            return _unitOfWork.DriverCardActivities.IncludeRelation(i => i.DriverCard).GetAll()
                .Where(i => cardNumbers.Contains(i.DriverCard.CardNumber))
                .ToList().ConvertToBusinessObject();
        }
        public void AddRange(ICollection<DriverCardActivity> driverCardActivities)
        {
            if (driverCardActivities == null || !driverCardActivities.Any()) return;

            ThrowExceptionIfNoDriverExist(Driver.DriverId);

            var driverCardId = Driver.LastValidDriverCard?.DriverCardId ?? 0;

            // ConvertToEntity takes no card id here, so each entity's card link comes from the
            // business object itself.
            var entitycollection = driverCardActivities.Select(activity => activity.ConvertToEntity()).ToList();

            // Clearing the key before adding keeps the business object's id off the new entities.
            entitycollection.ForEach(activity => activity.DriverCardActivityEntityId = 0);

            _unitOfWork.DriverCardActivities.Add(entitycollection);
        }

        public void UpdateRange(ICollection<DriverCardActivity> driverCardActivities)
        {
            if (driverCardActivities == null || !driverCardActivities.Any()) return;

            ThrowExceptionIfNoDriverExist(Driver.DriverId);

            var driverCardEntityId = Driver.LastValidDriverCard?.DriverCardId ?? 0;

            var entitycollection = driverCardActivities.Select(activity => activity.ConvertToEntity()).ToList();

            // Each converted entity is staged for update one at a time, with the key the
            // conversion gave it.
            foreach (var entity in entitycollection)
            {
                _unitOfWork.DriverCardActivities.Update(entity);
            }
        }

        public void DeleteRange(ICollection<DriverCardActivity> driverCardActivities)
        {
            if (driverCardActivities == null || !driverCardActivities.Any()) return;

            var idsToDelete = driverCardActivities.Select(x => x.CardActivityId).ToList();
            // Ids come from CardActivityId and are matched against the entity key in a single
            // delete expression.
            _unitOfWork.DriverCardActivities.DeleteByExpression(x => idsToDelete.Contains(x.DriverCardActivityEntityId));
        }

        private void ThrowExceptionIfNoDriverExist(int driverId)
        {
            if (driverId == 0)
                throw new Exception("W repozytorium brak kierowcy o podamym identyfikatorze");
        }
    }
}
