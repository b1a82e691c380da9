using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.Alerts
{
    /// <summary>
    /// Pending alerts of one type kept for vehicles.
    /// </summary>
    public interface IVehicleAlertModel : IAlertModel<Vehicle, VehicleRelatedAlert, IVehicleAlertCreator>, IPendingAlertModel
    {
    }
}
