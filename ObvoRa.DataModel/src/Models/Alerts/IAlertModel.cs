/*
 * Alert model tied to one alert type and one creator. GetAlerts lists alerts, and
 * GetExistingAlerts returns TAlert alerts for the given objects; TCreator is covariant.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Alerts;

namespace ObvoRa.DataModel.Models.Alerts
{

    public interface IAlertModel<TObject, TAlert, out TCreator>
        where TAlert: Alert
        where TCreator: IAlertCreator<TObject> 
    {
        AlertType AlertTypeSupportedByModel { get; }
        TCreator AlertCreator { get; }
        List<Alert> GetAlerts();
        List<TAlert> GetExistingAlerts(List<TObject> objectsAlert);
    }
}
