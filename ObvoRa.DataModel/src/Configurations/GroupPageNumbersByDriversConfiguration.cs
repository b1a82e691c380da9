/*
 * Boolean setting on YesNoConfigurationWithCacheBase. It supplies only its name and a default of
 * false; everything else is inherited from the base class.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{public class GroupPageNumbersByDriversConfiguration : YesNoConfigurationWithCacheBase
    {
        
        public GroupPageNumbersByDriversConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }


        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("GroupPageNumbersByDriversConfiguration"); }
        }

        public override bool DefaultValue {
            get { return false; }
        }
    }
}
