/*
 * Refreshable model with three bindable alert collections and a settable ICurrentTime that
 * supplies the current time.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Alerts
{
    public interface IPendingAlertModel : IRefreshable
    {
        BindableCollection<Alert> NotRemaindAlerts { get; }
        BindableCollection<AlertExpire> PendingAlerts { get; }
        BindableCollection<AlertExpire> Alerts { get; }
        ICurrentTime CurrentTime { get; set; }
    }
}
