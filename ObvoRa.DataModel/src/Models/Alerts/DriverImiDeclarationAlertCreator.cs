/*
 * Builds the IMI foreign-work declaration alert for one driver, using a per-driver lookup of last
 * IMI declarations that is loaded once in the constructor. CreateAlert rejects inactive drivers,
 * drivers without a last valid card and drivers without an id. It then takes the driver's
 * declaration from the lookup and turns its end date into the alert's event time and text. Because
 * the lookup is built only once, a long-lived instance keeps answering from the declarations that
 * existed when it was created.
 */
#region Using

using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;
using ObvoRa.Localization.Properties;

#endregion Using

namespace ObvoRa.DataModel.Models.Alerts
{
    /// <summary>
    /// Creates alerts for DriverImiDeclaration objects
    /// </summary>
    public class DriverImiDeclarationAlertCreator : IDriverAlertCreator
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Read-only after construction; every CreateAlert call reads from this snapshot.
        /// </summary>
        private readonly Dictionary<int, DriverForeignWorkDeclaration> _lastDeclarationForDriver;


        #region Constructors

        /// <summary>
        /// Performs a database read through the factory before the object is usable.
        /// </summary>
        public DriverImiDeclarationAlertCreator(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            // Maps driver id to that driver's last IMI declaration.
            _lastDeclarationForDriver = GetLastDeclarationForDrivers();
        }

        #endregion Constructors

        #region Public properities

        public AlertType AlertTypeSupported
        {
            get
            {
                return AlertType.ImiDeclarationAlert;
            }
        }

        #endregion Public properities

        #region Public methods

        public Alert CreateAlert(Driver driver)
        {
            DriverCardDetails driverCardDetails = driver.LastValidDriverCard;
            //checks if driver is working and if driver has at least one driver card
            if(!driver.IsActive || driverCardDetails == null || driver.DriverId == null)
            {
                return null;
            }

            // No IMI declaration on record means no alert; a null result here is normal, not an
            // error.
            DriverForeignWorkDeclaration declaration = GetDriverDeclaration(driver);
            if(declaration == null)
            {
                return null;
            }

            // The card number and DriverCardId of the last valid card are attached through
            // SetRelatedDriver, and DriverId.Value is safe here because of the earlier null check.
            var alert = new DriverRelatedAlert()
            {
                EventTime = declaration.DateTo.ConvertToUniversalTime(),
                Type = AlertTypeSupported,
                Text = GetAlertText(driver, declaration),
                AlertObject = driver.FullName,
                DriverId = driver.DriverId.Value,
            };
            alert.SetRelatedDriver(driverCardDetails.CardNumber, driverCardDetails.DriverCardId);


            return alert;
        }

        /// <summary>
        /// Null when the driver id is not a key in the lookup. The caller must pass a driver whose
        /// DriverId has a value, because .Value is read directly.
        /// </summary>
        public DriverForeignWorkDeclaration GetDriverDeclaration(Driver driver)
        {
            if(!_lastDeclarationForDriver.ContainsKey(driver.DriverId.Value))
            {
                return null;
            }

            return _lastDeclarationForDriver[driver.DriverId.Value];
        }

        public Dictionary<int, DriverForeignWorkDeclaration> GetLastDeclarationForDrivers()
        {
            // The query runs inside the using block, and the unit of work is disposed once the
            // lookup is returned.
            using(IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var foreignWorkDeclarationStorage = new ForeignWorkDeclarationStorage(unitOfWork);
                return foreignWorkDeclarationStorage.GetLastDeclarationForDrivers(ForeignWorkDeclarationType.Imi);
            }
        }

        #endregion Public methods

        #region Utility methods

        public string GetAlertText(Driver driver, DriverForeignWorkDeclaration declaration)
        {
            // Time of day is dropped and the date uses the current culture's short pattern before
            // it is placed into the ImiAlertText template.
            string declarationDateToString = declaration.DateTo.Date.ToShortDateString();
            return string.Format(Resources.ImiAlertText, declarationDateToString);
        }


        #endregion Utility methods
    }
}
