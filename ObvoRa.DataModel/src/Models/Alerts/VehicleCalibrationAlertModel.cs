/*
 * Adapts the generic vehicle alert model to calibration alerts by fixing its configuration type,
 * reported alert type and creator; the rest of its behaviour comes from the base class.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class VehicleCalibrationAlertModel : VehicleAlertModel<RemindTimeVehicleCalibrationAlertConfiguration>
    {
        #region overrides

        public override AlertType AlertTypeSupportedByModel => AlertType.VehicleCalibrationAlert;

        /// <summary>
        /// The expression body builds a new creator on every read.
        /// </summary>
        public override IVehicleAlertCreator AlertCreator => new VehicleCalibrationAlertCreator();

        #endregion

        public VehicleCalibrationAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(unitOfWorkFactory, modelCreator)
        { }
    }
}
