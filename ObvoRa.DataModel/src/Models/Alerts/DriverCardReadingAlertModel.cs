/*
 * Specializes the generic driver card alert model for driver card reading alerts: it reports which
 * alert type it handles, supplies the creator for those alerts, and passes its dependencies and an
 * optional driver list to the base.
 */
using System.Collections.Generic;

using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Exceptions;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class DriverCardReadingAlertModel : DriverCardAlertModel<RemindTimeDriverCardReadingAlertConfiguration>
    {
        public override AlertType AlertTypeSupportedByModel
        {
            get
            {
                return AlertType.DriverCardReadingAlert;
            }
        }

        public override IDriverAlertCreator AlertCreator
        {
            get
            {
                // Each read of this property builds a new creator, so callers never share one
                // instance.
                return new DriverCardReadingAlertCreator();
            }
        }

        public DriverCardReadingAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(unitOfWorkFactory, modelCreator)
        {
        }

        /// <summary>
        /// This constructor also passes the supplied drivers list to the base constructor.
        /// </summary>
        public DriverCardReadingAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, List<Driver> drivers)
            : base(unitOfWorkFactory, modelCreator, drivers)
        {
        }
    }
}
