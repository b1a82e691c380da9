using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Alerts
{
    /// <summary>
    /// Builds alerts of one type for a driver.
    /// </summary>
    public interface IDriverAlertCreator : IAlertCreator<Driver>
    {
    }
}
