/*
 * Boolean setting on YesNoConfigurationWithCacheBase whose default is false. Apart from its name,
 * everything is inherited from the base class.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SkipTaxExemptOutOfDateConfiguration : YesNoConfigurationWithCacheBase
    
    {
        public SkipTaxExemptOutOfDateConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("SkipTaxExemptOutOfDateConfiguration"); }
        }

        public override bool DefaultValue {
            get { return false; }
        }
    }
}
