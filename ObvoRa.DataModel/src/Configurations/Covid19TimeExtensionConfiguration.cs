/*
 * Declares a cached yes/no setting with a default of false, on top of
 * YesNoConfigurationWithCacheBase.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class Covid19TimeExtensionConfiguration : YesNoConfigurationWithCacheBase
    {
        public Covid19TimeExtensionConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        /// <summary>
        /// The key text differs from the class name. Stored values are found only under this exact
        /// spelling.
        /// </summary>
        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("Convid19TimeExtensionConfiguration");
            }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
