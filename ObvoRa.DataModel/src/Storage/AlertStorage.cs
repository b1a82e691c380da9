/*
 * Stores and loads alerts through one shared unit of work, split into alerts linked to a driver
 * card, alerts linked to a vehicle identification, and plain alerts with neither link. Loading
 * asks the two link stores for their entities and converts them to business objects. User-alert
 * loading also collects plain alerts and drops any whose id already came back through a link.
 * Writes first store the base alert row and then rewrite its link row, calling
 * StoreInMemoryChanges after each step. The generated id is copied to the business object only
 * inside an action registered with AddAfterCommitAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class AlertStorage : IAlertStorage
    {
        /// <summary>
        /// The same unit of work is passed to both link stores below, so the alert rows and the
        /// link rows are written through one instance.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly AlertToDriverCardStorage _alertToDriverCardStorage;
        private readonly AlertToVehicleIdentificationStorage _alertToVehicleIdentificationStorage;

        
        /// <summary>
        /// A null unit of work is rejected with a plain Exception before either link store is built
        /// over it.
        /// </summary>
        public AlertStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
                throw new Exception("UnitOfWork nie może być nullem");
            _unitOfWork = unitOfWork;
            _alertToDriverCardStorage = new AlertToDriverCardStorage(_unitOfWork);
            _alertToVehicleIdentificationStorage = new AlertToVehicleIdentificationStorage(_unitOfWork);

        }

        /// <summary>
        /// Ładuj wszystkie alerty z wyjątkiem alertów typu UserAlertType.
        /// </summary>
        /// <param name="toRemindAlertsOnly">flaga - alerty do przypomnienia sa '1'</param>
        /// <param name="activeObjectsOnly">flaga - czy alerty dotyczące obiektów nieaktywnych są potrzebne. '1' -> nie</param>
        public List<Alert> LoadAll(bool toRemindAlertsOnly = true, bool activeObjectsOnly = true)
        {
            // ToList runs the link query, so the conversion to business objects works on entities
            // that are already loaded.
            var driverRelatedAlerts = _alertToDriverCardStorage.
                                        GetAlerts(toRemindAlertsOnly, activeObjectsOnly).
                                            ToList().
                                                ConvertToBusinessObject().
                                                    ToList();

            var vehicleRelatedAlerts = _alertToVehicleIdentificationStorage.
                                        GetAlerts(toRemindAlertsOnly, activeObjectsOnly).
                                            ToList().
                                                ConvertToBusinessObject().
                                                    ToList();

            // Driver-related alerts come first in the result, followed by vehicle-related ones.
            var alerts = new List<Alert>();
            alerts.AddRange(driverRelatedAlerts);
            alerts.AddRange(vehicleRelatedAlerts);

            return alerts;
        }


        /// <summary>
        /// A null list means no filter, and the result holds driver, vehicle and plain user alerts.
        /// An empty list returns nothing. A non-empty list returns only driver-linked user alerts
        /// whose driver is in the list, and leaves vehicle and plain alerts out.
        /// </summary>
        public List<Alert> LoadAllUserAlerts(List<Driver> drivers = null)
        {
            // Without this check, an empty list would take the filtered branch and run a query
            // that cannot match anything.
            if(drivers != null && drivers.Count == 0)
                return new List<Alert>();

            var driverAlerts = _alertToDriverCardStorage.
                                        GetAlerts(AlertType.UserAlert);

            if (drivers != null)
            {
                var ids = drivers.Select(d => d.DriverId.Value).ToList();

                // Each alert is matched through its card's driver entity id against the ids of the
                // given drivers.
                driverAlerts = driverAlerts.Where(a => ids.Contains(a.DriverCard.Driver.DriverEntityId));
            }

            var driverAlertsList = driverAlerts.
                                            ToList().
                                                Select(a => a.ConvertToBusinessObject()).
                                                    ToList();

            var alerts = new List<Alert>();
            alerts.AddRange(driverAlertsList);

            if (drivers == null)
            {
                var vehicleAlertsList = _alertToVehicleIdentificationStorage.
                                        GetAlerts(AlertType.UserAlert).
                                            ToList().
                                                Select(a => a.ConvertToBusinessObject()).ToList();

                // Entities whose AlertType equals 0 are read here. FilterDuplicatedAlerts then
                // removes those already returned as vehicle or driver alerts, so they are not
                // added twice.
                var commonAlertsList = _unitOfWork.Alerts.GetAll().
                                            Where(a => a.AlertType == 0).
                                                ToList().
                                                    Select(a => a.ConvertToBusinessObject<Alert>()).
                                                    ToList();

                alerts.AddRange(vehicleAlertsList);

                // For example, with common ids {3, 5, 7}, vehicle ids {5} and driver ids {7}, only
                // alert 3 is added here.
                alerts.AddRange(FilterDuplicatedAlerts(commonAlertsList, vehicleAlertsList, driverAlertsList));
            }
               
            return alerts;
        }

        /// <summary>
        /// Ładuj zaalarmowania dla pliku spełniającego określone kryteria.
        /// </summary>
        public List<DriverRelatedAlert> Load(List<DriverCardNumber> driverCardNumbers, AlertType alertType)
        {
            // All link rows for the given card numbers are fetched and then narrowed to the
            // requested type after it is converted to the entity enum.
            var alerts = _alertToDriverCardStorage.GetAlerts(driverCardNumbers);

            var entityAlertType = alertType.ConvertToEntityAlertType();

            return alerts.Where(i => i.Alert.AlertType == entityAlertType).ToList().ConvertToBusinessObject().ToList();
        }

        /// <summary>
        /// Ładuj zaalarmowania dla pliku spełniającego określone kryteria.
        /// </summary>
        public List<VehicleRelatedAlert> Load(List<VehicleRegistrationNumber> vehicleRegistrationNumbers, AlertType alertType)
        {
            var alerts = _alertToVehicleIdentificationStorage.GetAlerts(vehicleRegistrationNumbers);

            var entityAlertType = alertType.ConvertToEntityAlertType();

            return alerts.Where(i => i.Alert.AlertType == entityAlertType).ToList().ConvertToBusinessObject().ToList();
        }

        /// <summary>
        /// The entity is queued for insertion. Its generated key is copied back to alert.AlertId
        /// only when the after-commit action runs, and until then AlertId keeps its previous value.
        /// </summary>
        public void Add(Alert alert)
        {
            var entity = alert.ConvertToEntity();
            _unitOfWork.Alerts.Add(entity);

            _unitOfWork.AddAfterCommitAction(() =>
            {
                alert.AlertId = entity.AlertEntityId;
                return;
            });
            _unitOfWork.StoreInMemoryChanges();
          }

        /// <summary>
        /// The base row is written first, and then a link is added using whatever value
        /// alert.AlertId holds at this point.
        /// </summary>
        public void Add(DriverRelatedAlert alert)
        {
            Add((Alert) alert);
            _alertToDriverCardStorage.Add(alert.DriverCardNumber, alert.AlertId);
           
            _unitOfWork.StoreInMemoryChanges();

        }

        public void Add(VehicleRelatedAlert alert)
        {
            Add((Alert)alert);
            _alertToVehicleIdentificationStorage.Add(alert.VehicleRegistrationNumber, alert.AlertId);
           
              _unitOfWork.StoreInMemoryChanges();
        }

        /// <summary>
        /// An AlertId of 0 marks an unsaved alert, which is routed to Add. Otherwise the base row
        /// is updated, every driver-card link of this alert is deleted, and one link is added for
        /// the current card number. The deletion must come before the insertion, or the alert would
        /// keep its old card link next to the new one.
        /// </summary>
        public void Update(DriverRelatedAlert alert)
        {
            if (alert.AlertId == 0)
            {
                Add(alert);
                return;
            }

            // update
            Update((Alert)alert);

          
            // odpinamy relacje do karty kierowcy dla zaalarmowania
            _alertToDriverCardStorage.DeleteAlertRelations(alert.AlertId);
           //dodajemy nowe połączenie
            _alertToDriverCardStorage.Add(alert.DriverCardNumber, alert.AlertId);

              _unitOfWork.StoreInMemoryChanges();

        }

        /// <summary>
        /// Works like the driver overload, except that the vehicle link is replaced with one for
        /// the current registration number.
        /// </summary>
        public void Update(VehicleRelatedAlert alert)
        {
            if (alert.AlertId == 0)
            {
                Add(alert);
                return;
            }

            Update((Alert)alert);

            _alertToVehicleIdentificationStorage.DeleteAlertRelations(alert.AlertId);
            _alertToVehicleIdentificationStorage.Add(alert.VehicleRegistrationNumber, alert.AlertId);
            
            _unitOfWork.StoreInMemoryChanges();
        }

        /// <summary>
        /// An AlertId of 0 falls back to Add. Otherwise a fresh entity built from the business
        /// object is passed to Update, which carries the values being stored.
        /// </summary>
        public void Update(Alert alert)
        {
            if (alert.AlertId == 0)
            {
                Add(alert);
                return;
            }

            var entity = alert.ConvertToEntity();


            _unitOfWork.Alerts.Update(entity);

             _unitOfWork.StoreInMemoryChanges(); 
        }

        /// <summary>
        /// Both kinds of link rows for this id are removed before the alert row itself. This keeps
        /// link rows from referring to an alert that no longer exists.
        /// </summary>
        public void Delete(Alert alert)
        {

            var alertEntityId = alert.AlertId;

            _alertToDriverCardStorage.DeleteAlertRelations(alertEntityId);
            _alertToVehicleIdentificationStorage.DeleteAlertRelations(alertEntityId);

            _unitOfWork.Alerts.DeleteByExpression(i => i.AlertEntityId == alertEntityId);

              _unitOfWork.StoreInMemoryChanges();
        }

        /// <summary>
        /// Dispatch goes by runtime type and checks the driver type first. A DriverRelatedAlert
        /// passed in as an Alert therefore still has its card link rewritten.
        /// </summary>
        public void AddOrUpdate(Alert alert)
        {
            var driverAlert = alert as DriverRelatedAlert;
            if (driverAlert != null)
            {
                Update(driverAlert);
                return;
            }

            var vehicleAlert = alert as VehicleRelatedAlert;
            if (vehicleAlert != null)
            {
                Update(vehicleAlert);
                return;
            }

            Update(alert);
        }

        /// <summary>
        /// The ids are put into hash sets so each lookup is constant time. Alerts are kept in the
        /// order they have in userAlerts whenever their id is in neither set.
        /// </summary>
        private List<Alert> FilterDuplicatedAlerts(List<Alert> userAlerts, List<VehicleRelatedAlert> vhicleAlerts, 
            List<DriverRelatedAlert> driverAlerts)
        {

            var vehicleAlertsIds = new HashSet<int>(vhicleAlerts.Select(x => x.AlertId));
            var driverAlertsIds = new HashSet<int>(driverAlerts.Select(x => x.AlertId));

            var alerts = new List<Alert>();
            foreach (var alert in userAlerts)
            {
                if (!vehicleAlertsIds.Contains(alert.AlertId) && !driverAlertsIds.Contains(alert.AlertId))
                {
                    alerts.Add(alert);
                }
            }
            return alerts;
        } 
    }
}
