/*
 * Declares a yes/no setting whose default is true, built on YestNoConfigurationWithSafeGet.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class CreateBackupOnLogoutConfiguration : YestNoConfigurationWithSafeGet
    {
        public CreateBackupOnLogoutConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        /// <summary>
        /// The key text differs from the class name. Stored values are found only under this exact
        /// text.
        /// </summary>
        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("CreateAdministrationBackupOnCloseConfiguration");
            }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
