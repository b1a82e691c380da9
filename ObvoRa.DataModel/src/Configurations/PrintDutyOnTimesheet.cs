/*
 * Boolean setting on YesNoConfigurationWithCacheBase that defaults to true. The name it reports is
 * exactly its class name, without the Configuration suffix its neighbours use.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class PrintDutyOnTimesheet : YesNoConfigurationWithCacheBase
    {
        public PrintDutyOnTimesheet(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("PrintDutyOnTimesheet"); }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
