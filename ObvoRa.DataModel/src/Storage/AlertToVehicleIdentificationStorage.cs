/*
 * Keeps the links between alerts and vehicle identification records, using a unit of work passed
 * in by the caller. Add looks up the identification id for a registration number and queues a new
 * link row. DeleteAlertRelations removes every link of one alert and then calls
 * StoreInMemoryChanges. The GetAlerts overloads return deferred queries that include the alert and
 * vehicle identification relations and filter by reminder and activity flags, by registration
 * numbers or by alert type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Storage.UnityExtensions;

namespace ObvoRa.DataModel.Storage
{
    public class AlertToVehicleIdentificationStorage
    {
        #region Fields

        private readonly IUnitOfWork _unitOfWork;

        #endregion Fields

        #region Constructors

        public AlertToVehicleIdentificationStorage(IUnitOfWork unitOfWork)
        {
            // A null unit of work fails at construction with a plain Exception, not
            // ArgumentNullException.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        #endregion Constructors

        #region Methods

        public void Add(VehicleRegistrationNumber vehicleRegistrationNumber, int alertEntityId)
        {
            var vehicleIdentificationEntityId = _unitOfWork.GetVehicleIdentificationEntityId(vehicleRegistrationNumber);

            // Any id of zero or less counts as no match; the exception message carries the
            // registration number.
            if (vehicleIdentificationEntityId <= 0)
            {
                var numer = vehicleRegistrationNumber.Value;
                throw new Exception("Brak entityId dla podanego numeru rejestracyjnego " + numer);
            }

            var vehicleAlert = new AlertToVehicleIdentificationEntity
            {
                AlertEntityId = alertEntityId,
                VehicleIdentificationEntityId = vehicleIdentificationEntityId,
            };

            // Unlike DeleteAlertRelations, Add does not call StoreInMemoryChanges itself.
            _unitOfWork.AlertToVehicleIdentifications.Add(vehicleAlert);
        }

        public void DeleteAlertRelations(int alertEntityId)
        {
            // Deletes each link with this alert id; an id with no links deletes nothing.
            _unitOfWork.AlertToVehicleIdentifications.DeleteByExpression(i => i.AlertEntityId == alertEntityId);
            _unitOfWork.StoreInMemoryChanges();
        }

        /// <summary>
        /// With both flags false every link is returned; each true flag adds one Where, and nothing
        /// runs until the query is enumerated.
        /// </summary>
        public IQueryable<AlertToVehicleIdentificationEntity> GetAlerts(bool toRemindAlertsOnly, bool activeDriversOnly)
        {
            var alerts = _unitOfWork
                .AlertToVehicleIdentifications
                .IncludeRelation(i => i.Alert)
                .IncludeRelation(i => i.VehicleIdentification)
                .IncludeRelation(i => i.VehicleIdentification.Vehicle)
                .GetAll();
            // Any non-zero NotRemindAnymore value excludes the link.
            var toRemindAlerts = toRemindAlertsOnly ? alerts.Where(i => i.Alert.NotRemindAnymore == 0) : alerts;

            // The Vehicle relation is included above so that IsActive can be read in this filter.
            return activeDriversOnly ? toRemindAlerts.Where(i => i.VehicleIdentification.Vehicle.IsActive) : toRemindAlerts;
        }

        public IQueryable<AlertToVehicleIdentificationEntity> GetAlerts(List<VehicleRegistrationNumber> vehicleRegistrationNumbers)
        {
            // Select is lazy, so the numbers are read when the outer query runs; an empty list
            // matches no links.
            var registrationNumbers = vehicleRegistrationNumbers.Select(i => i.Value);

            return _unitOfWork
                .AlertToVehicleIdentifications
                .IncludeRelation(i => i.Alert)
                .IncludeRelation(i => i.VehicleIdentification)
                .GetAll()
                .Where(i => registrationNumbers.Contains(i.VehicleIdentification.RegistrationNumber));
        }

        public IQueryable<AlertToVehicleIdentificationEntity> GetAlerts(AlertType type)
        {
            return _unitOfWork
                .AlertToVehicleIdentifications
                .IncludeRelation(i => i.Alert)
                .IncludeRelation(i => i.VehicleIdentification)
                .GetAll()
                .Where(i => i.Alert.AlertType == (int)type);
        }

        #endregion Methods
    }
}
