/*
 * Builds alert models from a unit-of-work factory and a model creator: all pending models, driver
 * models or vehicle models. The driver list is optional and null by default, and loadVehicle
 * defaults to false.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
	public interface IAlertModelFactory
	{
        List<IPendingAlertModel> GetAllModels(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, List<Driver> drivers = null, bool loadVehicle = false);
        List<IDriverAlertModel> GetDriverModels(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, List<Driver> drivers = null);

        List<IVehicleAlertModel> GetVehicleModels(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator);
    }
}
