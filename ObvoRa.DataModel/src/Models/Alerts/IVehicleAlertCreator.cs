using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.Alerts
{
    /// <summary>
    /// Builds alerts of one type for a vehicle.
    /// </summary>
    public interface IVehicleAlertCreator : IAlertCreator<Vehicle>
    {
    }
}
