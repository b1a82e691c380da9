/*
 * Declares a yes/no setting that defaults to true and inherits parsing and the offered choices
 * from YesNoDictionaryConfiguration.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowNoDataActivityViolationConfiguration : YesNoDictionaryConfiguration
    {
        public ShowNoDataActivityViolationConfiguration(IUnitOfWorkFactory unitOfWorkFactory) :
            base(unitOfWorkFactory)
        {
        }

        public override bool DefaultValue => true;

        public override ConfigurationName ConfigurationName => new ConfigurationName("ShowNoDataActivityViolationConfiguration");
    }
}
