/*
 * Adapts the generic driver card alert model to card expiry alerts by fixing its configuration
 * type, the alert type it reports and the creator it returns; the rest of its behaviour is
 * inherited from the base model.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class DriverCardExpireAlertModel : DriverCardAlertModel<RemindTimeDriverCardExpireAlertConfiguration>
    {
        #region overrides

        public override AlertType AlertTypeSupportedByModel => AlertType.DriverCardExpireAlert;

        /// <summary>
        /// Each read of this property builds a new creator instance, so no creator state is kept
        /// between reads.
        /// </summary>
        public override IDriverAlertCreator AlertCreator => new DriverCardExpireAlertCreator();

        #endregion

        public DriverCardExpireAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(unitOfWorkFactory, modelCreator)
        { }

        public DriverCardExpireAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, List<Driver> drivers)
            : base(unitOfWorkFactory, modelCreator, drivers)
        { }
    }
}
