/*
 * Declares a yes/no setting whose default is true, built on YestNoConfigurationWithSafeGet.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class ConfirmBeforeCloseConfiguration : YestNoConfigurationWithSafeGet
    {
        public ConfirmBeforeCloseConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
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
                return new ConfigurationName("ConfirmBeforeCloseConfiguration");
            }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
