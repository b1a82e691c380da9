/*
 * Declares a yes/no setting with a false default and its own configuration name, inheriting
 * parsing and the choice list from YesNoDictionaryConfiguration.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowAllUsersChartConfiguration : YesNoDictionaryConfiguration
    {
        public ShowAllUsersChartConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("ShowAllUsersChartConfiguration");


        public override bool DefaultValue => false;
    }
}
