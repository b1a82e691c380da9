/*
 * Boolean setting on YesNoConfigurationWithCacheBase. It adds only its name and a default of false
 * to the inherited behaviour.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RequireValidCrewOnAvailabilityBreakConfiguration : YesNoConfigurationWithCacheBase
    {
        public RequireValidCrewOnAvailabilityBreakConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("RequireValidCrewOnAvailabilityBreakConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
