/*
 * A yes/no setting for violation cost optimization, built on YesNoConfigurationWithCacheBase and
 * defaulting to true. It is parsed with bool.Parse from "True" or "False" text.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ViolationsCostOptimalizationConfiguration : YesNoConfigurationWithCacheBase
    {
        public ViolationsCostOptimalizationConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("ViolationsCostOptimalizationConfiguration");

        public override bool DefaultValue => true;
    }
}
