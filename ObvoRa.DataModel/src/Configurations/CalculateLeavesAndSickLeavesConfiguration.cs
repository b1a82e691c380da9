/*
 * Declares a cached yes/no setting whose default is true, on top of
 * YesNoConfigurationWithCacheBase.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class CalculateLeavesAndSickLeavesConfiguration : YesNoConfigurationWithCacheBase
    {
        public CalculateLeavesAndSickLeavesConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        /// <summary>
        /// The key text must stay the same for values already stored under it to be found.
        /// </summary>
        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("CalculateLeavesAndSickLeavesConfiguration");
            }
        }

        public override bool DefaultValue
        {
            get
            {
                return true;
            }
        }
    }
}
