using ObvoRa.DataAccess;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    /// <summary>
    /// Used to create an all-active data-set for vehicle activities
    /// 
    /// STC-24218: removing
    /// </summary>
    public class DriverActivityForAllVehiclesValidator : IDriverActivityForActiveVehicleValidator
    {
        /// <summary>
        /// Holds no cached state, so there is nothing to clear.
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// Every activity counts as belonging to an active vehicle, so no reporting is suppressed.
        /// </summary>
        public bool IsActivityForActiveVehicle(DriverActivity activity)
        {
            return true;
        }

        public bool IsActiveVehicle(int vehicleIdentificationId)
        {
            return true;
        }
    }
}
