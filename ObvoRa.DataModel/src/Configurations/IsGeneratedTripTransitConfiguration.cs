/*
 * Boolean setting on YesNoConfigurationWithCacheBase whose default is false. It adds nothing
 * beyond its name and that default.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class IsGeneratedTripTransitConfiguration : YesNoConfigurationWithCacheBase
    {
        public IsGeneratedTripTransitConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }
        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("IsGeneratedTripTransitConfiguration"); }
        }

        public override bool DefaultValue {
            get { return false; }
        }
    }
}
