/*
 * Loads the large form of a vehicle, and adds or updates one together with the drivers on it,
 * returning an AddOrUpdateStatus.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IVehicleLargeStorage
    {
        VehicleLarge Load(Vehicle vehicle);

        AddOrUpdateStatus AddOrUpdate(VehicleLarge vehicle, ICollection<Driver> driversOnVehicle);
    }
}
