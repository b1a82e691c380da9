/*
 * Adapts the generic vehicle alert model to checkup-date alerts by supplying the alert type, a
 * creator and the checkup reminder configuration as type argument.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    public  class VehicleCheckupDateAlertModel : VehicleAlertModel<RemindTimeCheckupDateAlertConfiguration>
    {
        public override AlertType AlertTypeSupportedByModel => AlertType.VehicleCheckupDateAlert;
        /// <summary>
        /// A new creator object is built on every access and is not cached.
        /// </summary>
        public override IVehicleAlertCreator AlertCreator => new VehicleCheckupDateAlertCreator();

        public VehicleCheckupDateAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(unitOfWorkFactory, modelCreator)
        {
        }
    }
}
