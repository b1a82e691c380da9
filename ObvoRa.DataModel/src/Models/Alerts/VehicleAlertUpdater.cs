/*
 * Sets up the generic AlertUpdater for vehicles by filling AlertModels with the vehicle alert
 * models that AlertModelFactory builds from the given unit-of-work factory and model creator.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class VehicleAlertUpdater : AlertUpdater<Vehicle, IVehicleAlertModel, ObvoRa.DataModel.Containers.Alerts.VehicleRelatedAlert, IVehicleAlertCreator>
    {
        public VehicleAlertUpdater(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {

            var alertFactory = new AlertModelFactory();
            AlertModels = alertFactory.GetVehicleModels(unitOfWorkFactory, modelCreator);
        }
    }
}
