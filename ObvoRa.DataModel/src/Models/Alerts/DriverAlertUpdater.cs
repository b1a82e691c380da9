/*
 * Makes an alert updater for drivers. Its models are the eight driver alert models from
 * AlertModelFactory, built without a driver list, so AddOrUpdateAlerts checks each of them against
 * the drivers it is given.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class DriverAlertUpdater : AlertUpdater<Driver, IDriverAlertModel, DriverRelatedAlert, IDriverAlertCreator>
    {
        public DriverAlertUpdater(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base()
        {
            var alertModelFactory = new AlertModelFactory();
            this.AlertModels = alertModelFactory.GetDriverModels(unitOfWorkFactory, modelCreator);
        }
    }
}
