/*
 * Declares a yes/no setting defaulting to false; this class name carries no Configuration suffix,
 * and its configuration name matches it.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowNotClippedTachographChart : YesNoDictionaryConfiguration
    {
        public ShowNotClippedTachographChart(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("ShowNotClippedTachographChart");


        public override bool DefaultValue => false;
    }
}
