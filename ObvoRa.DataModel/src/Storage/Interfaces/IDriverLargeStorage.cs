/*
 * Adds or updates one large driver record given a flag, returning an AddOrUpdateStatus.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IDriverLargeStorage
    {
        AddOrUpdateStatus AddOrUpdate(DriverLarge driver, bool isPro);
    }
}
