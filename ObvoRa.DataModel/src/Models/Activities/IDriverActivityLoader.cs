/*
 * Loads a driver's model data, receiving the unit-of-work factory and the model creator as
 * arguments rather than holding them.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivityModel;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Activities
{
    public interface IDriverActivityLoader
    {
        DriverModelLoadedData Load(Driver driver, IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator);
    }
}
