/*
 * Internal vehicle storage: loads all vehicles, active only unless told otherwise, or one vehicle
 * by numeric id or registration number, and adds vehicles.
 */
using ObvoRa.DataModel.Containers.Vehicle;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    internal interface IVehicleStorage
    {
        ICollection<Vehicle> LoadAll(bool loadActiveOnly = true);

        Vehicle Load(int vehicleId);

        Vehicle Load(VehicleRegistrationNumber registrationNumber);

        void Add(Vehicle vehicle);

        void AddOrUpdate(Vehicle vehicle);

        /// <summary>
        /// Returns a bool, while the driver storage's AddIfNotExist takes and returns lists.
        /// </summary>
        bool AddIfNotExist(Vehicle vehicle);
    }
}
