/*
 * Boolean setting on YesNoConfigurationWithCacheBase with a default of true.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class MobilityPackageWeeklyRestsAllowActivityStartTimeConfiguration : YesNoConfigurationWithCacheBase
    {
        public MobilityPackageWeeklyRestsAllowActivityStartTimeConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            // The name returned here differs from the class name. This string is what identifies
            // the setting, so editing it changes which entry the class refers to.
            get { return new ConfigurationName("CheckCountryOnMobilityPackageViolationConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
