/*
 * Declares a yes/no setting that defaults to false, supplying only its configuration name; parsing
 * and the offered values come from YesNoDictionaryConfiguration.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowAllAlertsConfiguration : YesNoDictionaryConfiguration
    {
        public ShowAllAlertsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }
        
        public override ConfigurationName ConfigurationName => new ConfigurationName("ShowAllAlertsConfiguration");
        
        public override bool DefaultValue => false;
    }
}
