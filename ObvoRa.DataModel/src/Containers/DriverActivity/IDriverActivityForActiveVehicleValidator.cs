/*
 * Checks whether an activity or a vehicle identification id refers to an active vehicle.
 */
namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public interface IDriverActivityForActiveVehicleValidator
    {
        void Refresh();
        bool IsActivityForActiveVehicle(DriverActivity activity);
        bool IsActiveVehicle(int vehicleIdentificationId);
    }
}
