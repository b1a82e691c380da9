/*
 * Builds an Alert from an object and declares which AlertType it supports.
 */
using ObvoRa.DataModel.Containers.Alerts;

namespace ObvoRa.DataModel.Models.Alerts
{
    public interface IAlertCreator<in T>
	{
		AlertType AlertTypeSupported { get; }
		Alert CreateAlert(T alertsObject);
	}
}
