/*
 * Driver card alert model for Holland declaration alerts, visible only inside its assembly because
 * the class has no access modifier. Its creator is built from the base's UnitOfWorkFactory, so
 * creating the model loads the last Holland declarations of all drivers.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    class DriverHollandDeclarationAlertModel : DriverCardAlertModel<RemindTimeDriverDeclarationExpireAlertConfiguration>
    {
        private readonly IDriverAlertCreator _alertCreator;

        public override AlertType AlertTypeSupportedByModel => Containers.Alerts.AlertType.HollandDeclarationAlert;

        public override IDriverAlertCreator AlertCreator
        {
            get
            {
                return _alertCreator;
            }
        }

        public DriverHollandDeclarationAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(unitOfWorkFactory, modelCreator)
        {
            _alertCreator = new DriverHollandDeclarationAlertCreator(UnitOfWorkFactory);
        }
    }
}
