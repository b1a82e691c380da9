/*
 * Works out a driver's alerts from the last valid driver card. GetAlerts uses the driver list it
 * was given, or loads all drivers, and fetches stored alerts of this model's alert type for their
 * card numbers. For each driver it either reuses the stored alerts for that card or asks
 * AlertCreator for a new one. A new alert is created only for cards with nothing stored.
 * Subclasses supply the alert type and the creator, and the configuration type T sets the remind
 * lead time in the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Alerts
{
    public abstract class DriverCardAlertModel<T> : PendingAlertModelBase<T>, IDriverAlertModel where T : ConfigurationValueBase<TimeSpan>
    {
        protected readonly IUnitOfWorkFactory UnitOfWorkFactory;
        private List<Driver> _drivers;

        protected DriverCardAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(modelCreator)
        {
            UnitOfWorkFactory = unitOfWorkFactory;
        }

        protected DriverCardAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, List<Driver> drivers)
            : this(unitOfWorkFactory, modelCreator)
        {
            UnitOfWorkFactory = unitOfWorkFactory;
            _drivers = drivers;
        }

        public abstract AlertType AlertTypeSupportedByModel { get; }
        public abstract IDriverAlertCreator AlertCreator { get; }

        public override List<Alert> GetAlerts()
        {
            var allAlerts = new List<Alert>();
            var allDrivers = GetDrivers();
            // Groups the stored alerts by DriverCardNumber so each driver's card can be looked up
            // once.
            var driverAlertDict = GetExistingAlerts(allDrivers).ToMultipleDictionary(i => i.DriverCardNumber, i => i);
            foreach (var driver in allDrivers)
            {
                var driverCardDetails = driver.LastValidDriverCard;
                // Drivers without a last valid card give no alert at all.
                if (driverCardDetails != null)
                {
                    var driverCardNumber = driverCardDetails.CardNumber;
                    Alert newAlert;
                    // When any alert is stored for the card, those stored alerts are returned as
                    // they are, even if a fresh alert would have a different event time.
                    if (driverAlertDict.ContainsKey(driverCardNumber))
                    {
                        var existingAlerts = driverAlertDict[driverCardNumber];
                        allAlerts.AddRange(existingAlerts);
                    }
                    else
                    {
                        newAlert = AlertCreator.CreateAlert(driver);
                        // The creator returns null when no alert applies, for example for an
                        // inactive driver, so nothing is added then.
                        if (newAlert != null)
                        {
                            allAlerts.Add(newAlert);
                        }
                    }
                }
            }
            return allAlerts;
        }

        public List<DriverRelatedAlert> GetExistingAlerts(List<Driver> drivers)
        {
            var lastDriverCardNumbers = drivers
                .Where(i => i.LastValidDriverCard != null)
                .Select(i => i.LastValidDriverCard.CardNumber)
                .ToList();

            // With no card numbers there is nothing to query, and an empty list is returned
            // without opening a connection.
            if (!lastDriverCardNumbers.Any())
            {
                return new List<DriverRelatedAlert>();
            }

            using (var unitOfWork = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var alertStorage = new AlertStorage(unitOfWork);
                // Loads only alerts of this model's type for the listed card numbers. The unit of
                // work is disposed after the load returns.
                var cardAlerts = alertStorage.Load(lastDriverCardNumbers, AlertTypeSupportedByModel);
                return cardAlerts;
            }
        }

        private List<Driver> GetDrivers()
        {
            // A given list is used as it is. An empty list therefore yields no alerts and does not
            // fall back to loading every driver.
            if (_drivers != null)
            {
                return _drivers;
            }
            using (var unitOfWork = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverStorage = new DriverStorage(unitOfWork);
                // Loads drivers from storage on every call when no driver list was given.
                var drivrs = driverStorage.LoadAll(true).ToList();
                return drivrs;
            }
        }
    }
}
