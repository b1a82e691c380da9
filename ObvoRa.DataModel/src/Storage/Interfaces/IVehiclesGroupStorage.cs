/*
 * Stores vehicle groups and their links to vehicles, in the same shape as the drivers group
 * storage.
 */
using ObvoRa.DataModel.Containers.Vehicle;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IVehiclesGroupStorage
    {
        ICollection<VehiclesGroup> LoadAll();

        ICollection<VehiclesGroup> LoadAllVehicleGroups(Vehicle vehicle);

        /// <summary>
        /// Takes a whole collection of groups for one vehicle, while the two relation methods below
        /// each change one vehicle and group pair.
        /// </summary>
        void UpdateVehiclesGroup(Vehicle vehicle, ICollection<VehiclesGroup> vehicleGroups);

        void AddRelationWithVehicle(Vehicle relatedVehicle, VehiclesGroup relatedGroup);

        void RemoveRelationWithVehicle(Vehicle notRelatedVehicle, VehiclesGroup notRelatedGroup);

        void AddOrUpdate(VehiclesGroup group);
    }
}
