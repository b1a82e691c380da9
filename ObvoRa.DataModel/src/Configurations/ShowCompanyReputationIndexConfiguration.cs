/*
 * Declares a yes/no setting that defaults to true, relying on YesNoDictionaryConfiguration for
 * parsing and the offered values.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowCompanyReputationIndexConfiguration : YesNoDictionaryConfiguration
    {
        public ShowCompanyReputationIndexConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("ShowCompanyReputationIndexConfiguration");

        public override bool DefaultValue => true;
    }
}
