/*
 * Supplies user alerts to the PendingAlertModelBase flow by loading every stored user alert
 * through AlertStorage on a per-thread connection. The driver list from the second constructor is
 * passed to that load. With the first constructor, _drivers stays null and null is passed.
 */
using System.Collections.Generic;
using System.Windows;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage;
using Driver = ObvoRa.DataModel.Containers.Driver.Driver;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class UserAlertModel : PendingAlertModelBase<RemindTimeUserAlertConfiguration>
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private List<Driver> _drivers;

        /// <summary>
        /// Not an override; reports the alert type this model serves.
        /// </summary>
        public AlertType AlertTypeSupportedByModel
        {
            get { return AlertType.UserAlert; }
        }

        public UserAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public UserAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, List<Driver> drivers)
            : base(modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _drivers = drivers;
        }

        public override List<Alert> GetAlerts()
        {
                // The storage call completes before the using block disposes the unit of work, so
                // the returned list does not depend on the open connection.
                using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var storage = new AlertStorage(unitOfWork);
                    return storage.LoadAllUserAlerts(_drivers);
                }
        }
    }
}
