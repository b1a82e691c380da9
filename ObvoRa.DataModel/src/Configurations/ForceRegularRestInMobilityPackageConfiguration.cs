/*
 * Boolean setting on YesNoConfigurationWithCacheBase. It supplies only its name and a default of
 * false, leaving reading and storing to the base class.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ForceRegularRestInMobilityPackageConfiguration : YesNoConfigurationWithCacheBase
    {
        public ForceRegularRestInMobilityPackageConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("ForceRegularRestInMobilityPackageConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
