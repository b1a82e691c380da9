/*
 * Adapts the generic vehicle alert model to card reading alerts by binding its configuration type,
 * reported alert type and creator; the rest of its behaviour is inherited.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class VehicleCardReadingAlertModel : VehicleAlertModel<RemindTimeVehicleCardReadingAlertConfiguration>
    {
        #region overrides

        public override AlertType AlertTypeSupportedByModel => AlertType.VehicleCardReadingAlert;

        /// <summary>
        /// The expression body returns a new creator instance on each read.
        /// </summary>
        public override IVehicleAlertCreator AlertCreator => new VehicleCardReadingAlertCreator();

        #endregion

        public VehicleCardReadingAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(unitOfWorkFactory, modelCreator)
        { }
    }
}
