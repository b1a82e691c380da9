/*
 * Deletes stored alerts whose event time no longer matches the alert the creator would build now.
 * For each model in AlertModels, and for each object, it loads that object's stored alerts and
 * builds a fresh alert. It keeps for deletion the stored ones whose EventTime differs from the
 * fresh one. Deletion happens only after every model has been checked, and no alert is written
 * here. A subclass must fill AlertModels before AddOrUpdateAlerts is called.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.Alerts
{
    public abstract class AlertUpdater<TObject, TAlertModel, TAlert, TCreator>
        where TAlertModel : IAlertModel<TObject, TAlert, TCreator>
        where TAlert : Alert
        where TCreator : IAlertCreator<TObject>
    {
        /// <summary>
        /// Filled by the subclass constructor and iterated directly, so it must be set before any
        /// update runs.
        /// </summary>
        protected List<TAlertModel> AlertModels;

        public void AddOrUpdateAlerts(IAlertStorage alertStorage, List<TObject> objects)
        {
            var allToRemove = new List<Alert>();
            foreach (var alertModel in this.AlertModels)
            {
                var toRemove = this.GetAlertsToRemove(objects, alertModel);
                allToRemove.AddRange(toRemove);
            }

            RemoveAlerts(alertStorage, allToRemove);
        }

        private List<Alert> GetAlertsToRemove(List<TObject> objects, TAlertModel alertModel)
        {
            var existingAlerts = new List<Alert>();
            var alertCreator = alertModel.AlertCreator;
            foreach (var driver in objects)
            {
                // Each object is checked alone, so its stored alerts are compared only with the
                // fresh alert built for that same object.
                var driverAsList = new List<TObject> {driver};
                var currentExistingAlerts = alertModel.GetExistingAlerts(driverAsList);
                var newAlert = alertCreator.CreateAlert(driver);
                var existingAlertsThatHasDifferentTime = this.GetEventTimeDifferentAlerts(newAlert, currentExistingAlerts);
                existingAlerts.AddRange(existingAlertsThatHasDifferentTime);
            }
            return existingAlerts;
        }

        protected List<TAlrt> GetEventTimeDifferentAlerts<TAlrt>(Alert newAlert, List<TAlrt> existingAlerts) where TAlrt : Alert
        {
            // When the creator yields no alert for an object, every stored alert for it is
            // returned and thus deleted.
            if (newAlert == null)
            {
                return existingAlerts;
            }

            // Example: the fresh alert is due at day 28 and the stored alerts are due at days 20
            // and 28. Only the day-20 alert is returned for removal.
            return existingAlerts
                .Where(i => i.EventTime != newAlert.EventTime)
                .ToList();
        }

        protected void RemoveAlerts(IAlertStorage alertStorage, List<Alert> allAlertsToRemove)
        {
            foreach (var alert in allAlertsToRemove)
            {
                alertStorage.Delete(alert);
            }
        }
    }
}
