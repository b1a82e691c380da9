using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Storage.UnityExtensions;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Links alerts to driver cards. Each row pairs one alert entity id with one driver card entity id.
    /// </summary>
    public class AlertToDriverCardStorage
    {
        #region Fields

        private readonly IUnitOfWork _unitOfWork;

        #endregion Fields

        #region Constructors

        public AlertToDriverCardStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                // Fails at construction rather than at the first use of the unit of work.
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        #endregion Constructors

        #region Methods

        public void Add(DriverCardNumber driverCardNumber, int alertEntityId)
        {
            // A result of zero or less is treated as no stored card. The link is refused with an
            // exception instead of being written.
            var driverCardEntityId = _unitOfWork.GetDriverCardEntityId(driverCardNumber);

            if (driverCardEntityId <= 0)
            {
                throw new Exception("Brak entityId dla podanego numeru karty kierowcy " + driverCardNumber.Value);
            }

            var driverAlert = new AlertToDriverCardEntity
            {
                AlertEntityId = alertEntityId,
                DriverCardEntityId = driverCardEntityId,
            };

            // Add does not call StoreInMemoryChanges, unlike DeleteAlertRelations, so the caller
            // decides when the new row is stored.
            _unitOfWork.AlertToDriverCards.Add(driverAlert);
        }

        public void DeleteAlertRelations(int alertEntityId)
        {
            // Removes every card link of the alert, then stores the change immediately.
            _unitOfWork.AlertToDriverCards.DeleteByExpression(i => i.AlertEntityId == alertEntityId);
            _unitOfWork.StoreInMemoryChanges();
        }

        public IQueryable<AlertToDriverCardEntity> GetAlerts(bool toRemindAlertsOnly, bool activeDriversOnly)
        {
            // The query is not run here. The includes load the alert, card and driver with each
            // row because the filters below read them.
            var alerts = _unitOfWork
                .AlertToDriverCards
                .IncludeRelation(i => i.Alert)
                .IncludeRelation(i => i.DriverCard)
                .IncludeRelation(i => i.DriverCard.Driver)
                .GetAll();
            // Any nonzero NotRemindAnymore hides the alert when only reminders are wanted.
            var toRemindAlerts = toRemindAlertsOnly ? alerts.Where(i => i.Alert.NotRemindAnymore == 0) : alerts;

            return activeDriversOnly ? toRemindAlerts.Where(i => i.DriverCard.Driver.IsActive) : toRemindAlerts;
        }

        public IQueryable<AlertToDriverCardEntity> GetAlerts(List<DriverCardNumber> driverCardNumbers)
        {
            // An empty list yields no rows. The projection is evaluated inside the query filter,
            // not here.
            var cardNumbers = driverCardNumbers.Select(i => i.Value);

            return _unitOfWork
                .AlertToDriverCards
                .IncludeRelation(i => i.Alert)
                .IncludeRelation(i => i.DriverCard)
                .IncludeRelation(i => i.DriverCard.Driver)
                .GetAll()
                .Where(i => cardNumbers.Contains(i.DriverCard.CardNumber));
        }

        public IQueryable<AlertToDriverCardEntity> GetAlerts(AlertType type)
        {
            return _unitOfWork
                .AlertToDriverCards
                .IncludeRelation(i => i.Alert)
                .IncludeRelation(i => i.DriverCard)
                .IncludeRelation(i => i.DriverCard.Driver)
                .GetAll()
                .Where(i => i.Alert.AlertType == (int)type);
        }

        #endregion Methods
    }
}
