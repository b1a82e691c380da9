/*
 * Saves a batch of alerts in one unit of work. Each alert is added or updated through
 * AlertStorage, and a single commit follows.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class AlertsModel : IAlertsModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        public AlertsModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public void SaveChanges(IList<Alert> alerts)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var alertStorage = new AlertStorage(unitOfWork);
                foreach (var alert in alerts)
                {
                    alertStorage.AddOrUpdate(alert);
                }
                // The commit runs once after the loop, so all alerts are saved together. If
                // AddOrUpdate throws, the commit is never reached.
                unitOfWork.Commit();
            }
        }
    }
}
