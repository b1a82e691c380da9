/*
 * Boolean setting on YesNoConfigurationWithCacheBase with a default of false. The class adds
 * nothing beyond its name and that default.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class StartTripsFromDrivingConfiguration : YesNoConfigurationWithCacheBase
    {
        public StartTripsFromDrivingConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("StartTripsFromDrivingConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
