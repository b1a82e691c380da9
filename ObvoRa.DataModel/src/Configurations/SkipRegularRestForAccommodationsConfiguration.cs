/*
 * Boolean setting on YesNoConfigurationWithCacheBase. It contributes only its name and a default
 * of false; value handling comes from the base.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SkipRegularRestForAccommodationsConfiguration : YesNoConfigurationWithCacheBase
    {
        public SkipRegularRestForAccommodationsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("SkipRegularRestForAccommodationsConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
