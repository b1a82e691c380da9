/*
 * Declares a yes/no setting on YesNoDictionaryConfiguration and supplies only its configuration
 * name and a default of false; parsing and the offered values are inherited.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class IsBeginEndGpsOptionEnabledConfiguration : YesNoDictionaryConfiguration
    {
        public IsBeginEndGpsOptionEnabledConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : 
            base(unitOfWorkFactory)
        {
        }

        public override bool DefaultValue => false;

        public override ConfigurationName ConfigurationName => new ConfigurationName("IsBeginEndGpsOptionEnabledConfiguration");
    }
}
