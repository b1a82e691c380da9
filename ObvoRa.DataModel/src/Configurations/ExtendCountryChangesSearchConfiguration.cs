/*
 * Boolean setting on YesNoConfigurationWithCacheBase. Its only own parts are its name and a
 * default of false; all reading and storing is inherited.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ExtendCountryChangesSearchConfiguration : YesNoConfigurationWithCacheBase
    {
        public ExtendCountryChangesSearchConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("ExtendCountryChangesSearchConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }

    }
}
