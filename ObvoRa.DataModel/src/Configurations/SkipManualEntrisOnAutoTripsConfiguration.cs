/*
 * Boolean setting on YesNoConfigurationWithCacheBase that defaults to false. The class supplies
 * only its name, spelled exactly like the class, and that default.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SkipManualEntrisOnAutoTripsConfiguration : YesNoConfigurationWithCacheBase
    
    {
        public SkipManualEntrisOnAutoTripsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("SkipManualEntrisOnAutoTripsConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
