/*
 * Stores alerts: loads them all, by driver card numbers or by vehicle registration numbers with an
 * alert type, or as user alerts, and adds, updates, deletes or add-or-updates one alert per call.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IAlertStorage
    {
        /// <summary>
        /// Both filters default to true; defaults declared on an interface are compiled into
        /// callers that use the interface type.
        /// </summary>
        List<Alert> LoadAll(bool toRemindAlertsOnly = true, bool activeObjectsOnly = true);

        List<DriverRelatedAlert> Load(List<DriverCardNumber> driverCardNumbers, AlertType alertType);

        List<VehicleRelatedAlert> Load(List<VehicleRegistrationNumber> vehicleRegistrationNumber, AlertType alertType);

        List<Alert> LoadAllUserAlerts(List<Driver> drivers = null);

        /// <summary>
        /// The overload is picked by the argument's compile-time type, so an object held in an
        /// Alert variable goes to Add(Alert).
        /// </summary>
        void Add(Alert alert);

        void Add(DriverRelatedAlert alert);

        void Add(VehicleRelatedAlert alert);

        void Update(Alert alert);

        void Delete(Alert alert);

        void AddOrUpdate(Alert alert);
    }
}
