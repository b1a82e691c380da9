/*
 * Boolean setting on YesNoConfigurationWithCacheBase with a default of false. All reading and
 * storing is inherited from the base class.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SkipNoDataOnAutoTripsConfiguration : YesNoConfigurationWithCacheBase
    {
        public SkipNoDataOnAutoTripsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("SkipNoDataOnAutoTripsConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
