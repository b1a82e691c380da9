/*
 * Boolean setting on YesNoConfigurationWithCacheBase. It contributes just its name and a default
 * of false; everything else comes from the base.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ExtendPrintMarginsConfiguration : YesNoConfigurationWithCacheBase
    {
        public ExtendPrintMarginsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("ExtendPrintMarginsConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
