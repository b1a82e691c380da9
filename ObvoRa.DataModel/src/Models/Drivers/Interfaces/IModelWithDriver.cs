/*
 * Exposes one Driver that callers of this interface can read but not set.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Drivers.Interfaces
{
    public interface IModelWithDriver
    {
        Driver Driver { get; }
    }
}
