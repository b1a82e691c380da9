/*
 * Boolean setting on YesNoConfigurationWithCacheBase with a default of true. Apart from its name,
 * all behaviour comes from the base class.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ImportActivitiesAsOutConfiguration : YesNoConfigurationWithCacheBase
    
    {
        public ImportActivitiesAsOutConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("ImportActivitiesAsOutConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
