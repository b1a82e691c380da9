/*
 * Loads the vehicle-sourced out of scopes for one vehicle or for one driver, with no date range.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage
{
    public interface IVehicleOutOfScopeStorage
    {
        ICollection<VehicleSourceOutOfScope> Load(Vehicle vehicle);
        ICollection<VehicleSourceOutOfScope> Load(Driver driver);
    }
}
