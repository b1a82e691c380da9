/*
 * Saves the changes made to a list of alerts.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Alerts;

namespace ObvoRa.DataModel.Models.Alerts
{
    public interface IAlertsModel
    {
        void SaveChanges(IList<Alert> alerts);
    }
}
