/*
 * Does for vehicles what the driver groups model does for drivers: reads all groups or one
 * vehicle's groups, and saves a selection with or without a vehicle.
 */
using ObvoRa.DataModel.Containers.Vehicle;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Models.Vehicles.Interfaces
{
    public interface IVehicleGroupsModel
    {
        IList<VehiclesGroup> GetAllGroups();

        IList<VehiclesGroup> GetVehicleGroups(Vehicle vehicle);

        void UpdateGroups(IList<VehiclesGroup> selectedGroups);

        void UpdateGroups(Vehicle vehicle, IList<VehiclesGroup> selectedGroups);
    }
}
