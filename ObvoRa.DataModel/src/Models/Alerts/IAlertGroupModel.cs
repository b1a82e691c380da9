/*
 * Refreshable source of alert groups, exposed as a Caliburn.Micro BindableCollection for UI
 * binding.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Alerts
{
    public interface IAlertGroupModel : IRefreshable
	{
		BindableCollection<IAlertGroup> AlertGroups { get; }
	}
}
