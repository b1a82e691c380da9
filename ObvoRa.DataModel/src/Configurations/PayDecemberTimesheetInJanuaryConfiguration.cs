/*
 * Boolean setting on YesNoConfigurationWithCacheBase that defaults to true. The class defines
 * nothing but its name and that default.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class PayDecemberTimesheetInJanuaryConfiguration : YesNoConfigurationWithCacheBase
    {
        public PayDecemberTimesheetInJanuaryConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("PayDecemberTimesheetInJanuaryConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
