using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    /// <summary>
    /// Vehicle-source driver activities, loaded per vehicle or per driver.
    /// </summary>
    public interface IVehicleActivityStorage
    {
        ICollection<VehicleSourceDriverActivity> LoadActivities(Vehicle vehicle);

        ICollection<VehicleSourceDriverActivity> LoadActivities(Driver driver);

        /// <summary>
        /// Update if vehicle activity exist and is card generated or add new vehicle activity to database
        /// </summary>
        /// <param name="vehicle">vehicle activity owner</param>
        /// <param name="activities">activities to be added or updated</param>
        void AddOrUpdate(Vehicle vehicle, ICollection<VehicleSourceDriverActivity> activities);
    }
}
