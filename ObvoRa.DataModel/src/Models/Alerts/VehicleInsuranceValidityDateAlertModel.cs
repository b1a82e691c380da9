/*
 * Adapts the vehicle alert model to insurance validity dates by naming the alert type, its creator
 * and the insurance reminder configuration type.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class VehicleInsuranceValidityDateAlertModel : VehicleAlertModel< RemindTimeInsuranceValidityDateAlertConfiguration>
    {
        public override AlertType AlertTypeSupportedByModel => AlertType.VehicleInsuranceValidityDateAlert;
        public override IVehicleAlertCreator AlertCreator => new VehicleInsuranceValidityDateAlertCreator();

        /// <summary>
        /// Passes both dependencies to the base unchanged, because this class holds no state of its
        /// own.
        /// </summary>
        public VehicleInsuranceValidityDateAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
               : base(unitOfWorkFactory, modelCreator)
        {
        }
    }
}
