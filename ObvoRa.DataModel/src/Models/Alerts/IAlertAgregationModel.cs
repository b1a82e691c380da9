/*
 * Refreshable model that gathers alert groups from the alert group models added to it into one
 * bindable collection.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Alerts
{
    public interface IAlertAgregationModel : IRefreshable
	{
		BindableCollection<IAlertGroup> AlertGroups { get; }

		void AddAgregation(IAlertGroupModel alertGroupModel);
	}
}
