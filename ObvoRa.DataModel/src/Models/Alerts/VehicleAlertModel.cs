/*
 * Base for vehicle alert models. For each stored vehicle it returns the alerts already saved under
 * that vehicle's current registration number, or else asks the subclass's AlertCreator to build a
 * new one. Subclasses choose the alert type that filters stored alerts, and the creator. Vehicles
 * and stored alerts are loaded through two separate per-thread connections, and vehicles without a
 * last identification are skipped in both steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.Alerts
{
    public abstract class VehicleAlertModel<T> : PendingAlertModelBase<T>, IVehicleAlertModel where T : ConfigurationValueBase<TimeSpan>
    {

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        protected VehicleAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public abstract AlertType AlertTypeSupportedByModel { get; }

        public abstract IVehicleAlertCreator AlertCreator { get; }

        public override List<Alert> GetAlerts()
        {
            var alerts = new List<Alert>();

            var vehicles = GetVehicles();

            //dla tych pojazdów sprawdzam czy istnieje dla nich alert
            var existingAlertsDictionary = GetExistingAlerts(vehicles).ToMultipleDictionary(i => i.VehicleRegistrationNumber.Value, i => i);

            // Stored alerts are grouped by registration number, so a vehicle can contribute
            // several saved alerts. A vehicle with any saved alert of this type gets no newly
            // created one.
            foreach (var vehicle in vehicles)
            {
                var vehicleIdentification = vehicle.LastVehicleIdentification;

                if (vehicleIdentification == null)
                    continue;

                // Matching uses only the registration value, so vehicles sharing a number all
                // receive the same stored alerts.
                var registrationNumber = vehicleIdentification.RegistrationNumber.Value;

                if (existingAlertsDictionary.ContainsKey(registrationNumber))
                {
                    var existingAlerts = existingAlertsDictionary[registrationNumber];

                    alerts.AddRange(existingAlerts);
                }
                else
                {
                    // Created alerts are returned but not saved here; a null from the creator
                    // means no alert applies to the vehicle.
                    var alert = AlertCreator.CreateAlert(vehicle);
                    if (alert != null)
                    {
                        alerts.Add(alert);
                    }
                }
            }
            return alerts;
        }

        public List<VehicleRelatedAlert> GetExistingAlerts(List<Vehicle> vehicles)
        {
            // Only vehicles with a last identification contribute numbers; when none do, storage
            // is not queried at all.
            var vehicleRegistrationNumbers = vehicles.Where(i => i.LastVehicleIdentification != null).Select(i => i.LastVehicleIdentification.RegistrationNumber).ToList();

            if (!vehicleRegistrationNumbers.Any())
                return new List<VehicleRelatedAlert>();

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new AlertStorage(unitOfWork);
                return storage.Load(vehicleRegistrationNumbers, AlertTypeSupportedByModel);
            }
        }

        private List<Vehicle> GetVehicles()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehicleStorage = new VehicleStorage(unitOfWork);
                // ToList materialises the vehicles before the connection is disposed at the end of
                // the using block.
                return vehicleStorage.LoadAll(true).ToList();
            }
        }
    }
}
