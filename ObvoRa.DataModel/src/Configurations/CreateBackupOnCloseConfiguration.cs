/*
 * Declares a yes/no setting whose default is true, built on YestNoConfigurationWithSafeGet.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class CreateBackupOnCloseConfiguration : YestNoConfigurationWithSafeGet
    {
        public CreateBackupOnCloseConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        /// <summary>
        /// The key text must stay the same for values stored under it to be found.
        /// </summary>
        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("CreateBackupOnCloseConfiguration");
            }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
