using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Alerts
{
    /// <summary>
    /// Pending alerts of one type kept for drivers.
    /// </summary>
    public interface IDriverAlertModel : IAlertModel<Driver, DriverRelatedAlert, IDriverAlertCreator>, IPendingAlertModel
    {
    }
}
