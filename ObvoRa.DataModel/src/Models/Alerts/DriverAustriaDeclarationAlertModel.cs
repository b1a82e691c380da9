/*
 * Alert model for expiring Austria foreign-work declarations. It binds the Austria alert type to
 * the shared declaration-expiry remind configuration and hands out a
 * DriverAustriaDeclarationAlertCreator as its creator.
 */
#region Using

using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Factories;

#endregion Using

namespace ObvoRa.DataModel.Models.Alerts
{
    public class DriverAustriaDeclarationAlertModel : DriverCardAlertModel<RemindTimeDriverDeclarationExpireAlertConfiguration>
    {
        private readonly IDriverAlertCreator _driverAlertCreator;

        #region Public properities

        public override AlertType AlertTypeSupportedByModel
        {
            get
            {
                return AlertType.AustriaDeclarationAlert;
            }
        }

        public override IDriverAlertCreator AlertCreator
        {
            get
            {
                return _driverAlertCreator;
            }
        }

        #endregion Public properities

        #region Constructors

        public DriverAustriaDeclarationAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(unitOfWorkFactory, modelCreator)
        {

            // Uses the base class's UnitOfWorkFactory, which can be read here because C# runs the
            // base constructor first. Creating the creator loads every driver's last declaration,
            // so constructing this model reads storage.
            _driverAlertCreator = new DriverAustriaDeclarationAlertCreator(UnitOfWorkFactory);

        }

        #endregion Constructors
    }
}
