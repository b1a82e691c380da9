/*
 * Builds Germany work declaration alerts for drivers. The constructor reads every driver's last
 * Germany declaration from storage in one call and keeps that dictionary for the creator's
 * lifetime, so later database changes are seen only by a new instance. CreateAlert looks the
 * driver up in it and makes an alert timed at the declaration's end date.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class DriverGermanyDeclarationAlertCreator : IDriverAlertCreator
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private readonly Dictionary<int, DriverForeignWorkDeclaration> _lastDeclarationForDriver;

        public DriverGermanyDeclarationAlertCreator(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _lastDeclarationForDriver = GetLastDeclarationForDrivers();
        }

        public AlertType AlertTypeSupported
        {
            get { return AlertType.GermanyDeclarationAlert; }
        }

        public Alert CreateAlert(Containers.Driver.Driver driver)
        {
            var driverCard = driver.LastValidDriverCard;

            // Inactive drivers, drivers without a valid card and drivers without an id get no
            // alert. The id check also ensures the lookup below reads DriverId.Value only when it
            // has a value.
            if (driver.IsActive == false || driverCard == null || driver.DriverId == null)
            {
                return null;
            }

            var declaration = GetDriverGermanyDeclaration(driver);
            if (declaration == null)
                return null;

            // EventTime is DateTo converted to universal time, while the text shows DateTo's date
            // part in the current culture's short format.
            var alert = new DriverRelatedAlert
            {
                EventTime = declaration.DateTo.ConvertToUniversalTime(),
                Type = AlertTypeSupported,
                Text = GetAlertText(driver, declaration),
                AlertObject = driver.FullName,
                DriverId = driver.DriverId.Value
            };
            alert.SetRelatedDriver(driverCard.CardNumber, driverCard.DriverCardId);
            return alert;
        }

        public DriverForeignWorkDeclaration GetDriverGermanyDeclaration(Containers.Driver.Driver driver)
        {
            // Returns null when the driver has no Germany declaration in the loaded dictionary.
            if (!_lastDeclarationForDriver.ContainsKey(driver.DriverId.Value))
            {
                return null;
            }
            return _lastDeclarationForDriver[driver.DriverId.Value];
        }

        public Dictionary<int, DriverForeignWorkDeclaration> GetLastDeclarationForDrivers()
        {
            // The connection is disposed when the using block ends, after the storage has returned
            // the dictionary.
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var foreignWorkDeclarationStorage = new ForeignWorkDeclarationStorage(unitOfWork);
                return foreignWorkDeclarationStorage.GetLastDeclarationForDrivers(ForeignWorkDeclarationType.Germany);
            }
        }

        public string GetAlertText(Containers.Driver.Driver driver, DriverForeignWorkDeclaration declaration)
        {
            var declarationDate = declaration.DateTo.Date.ToShortDateString();
            return string.Format(Resources.GermanyAlertText, declarationDate);
        }
    }
}
