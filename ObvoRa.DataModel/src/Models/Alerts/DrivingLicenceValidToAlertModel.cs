/*
 * Ties the driving-licence valid-to alert type to its creator and reminder configuration type, and
 * leaves the rest of the behaviour to the generic driver-card alert model.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class DrivingLicenceValidToAlertModel : DriverCardAlertModel<RemindTimeDriverLicenceValidToExpireAlertConfiguration>
    {
        public override AlertType AlertTypeSupportedByModel => AlertType.DrivingLicenceValidToAlert;

        /// <summary>
        /// This property is expression-bodied, so each read builds a new creator instance.
        /// </summary>
        public override IDriverAlertCreator AlertCreator => new DrivingLicenceValidToAlertCreator();

        public DrivingLicenceValidToAlertModel(IUnitOfWorkFactory unitOfWorkFactory,  IModelCreator modelCreator)
            : base(unitOfWorkFactory, modelCreator)
        {
        }
    }
}
