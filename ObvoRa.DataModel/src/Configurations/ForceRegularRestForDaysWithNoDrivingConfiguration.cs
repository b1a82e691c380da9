/*
 * Boolean setting on YesNoConfigurationWithCacheBase. It adds only its name and a default of true,
 * so unlike most flags here it starts out switched on.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ForceRegularRestForDaysWithNoDrivingConfiguration: YesNoConfigurationWithCacheBase
    {
        public ForceRegularRestForDaysWithNoDrivingConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("ForceRegularRestForDaysWithNoDrivingConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
