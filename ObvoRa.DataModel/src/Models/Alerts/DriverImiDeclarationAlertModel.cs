/*
 * Wires IMI declaration alerts into the driver-card alert model. The type property reports
 * ImiDeclarationAlert, and AlertCreator returns one DriverImiDeclarationAlertCreator that is built
 * in the constructor and kept for the model's lifetime.
 */
#region Using

using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Factories;

#endregion Using

namespace ObvoRa.DataModel.Models.Alerts
{
    /// <summary>
    /// Alert model for expiring IMI foreign-work declarations, using the shared
    /// declaration-expiry remind configuration.
    /// </summary>
    public class DriverImiDeclarationAlertModel : DriverCardAlertModel<RemindTimeDriverDeclarationExpireAlertConfiguration>
    {
        private readonly IDriverAlertCreator _alertCreator;

        #region Public properities

        public override AlertType AlertTypeSupportedByModel
        {
            get
            {
                return AlertType.ImiDeclarationAlert;
            }
        }

        public override IDriverAlertCreator AlertCreator
        {
            get
            {
                return _alertCreator;
            }
        }

        #endregion Public properities

        #region Constructors

        public DriverImiDeclarationAlertModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
            : base(unitOfWorkFactory, modelCreator)
        {

            // Reads UnitOfWorkFactory from the base class, which is already set up because C# runs
            // the base constructor first. The new creator loads the last IMI declarations of all
            // drivers right away.
            _alertCreator = new DriverImiDeclarationAlertCreator(UnitOfWorkFactory);

        }

        #endregion Constructors
    }
}
