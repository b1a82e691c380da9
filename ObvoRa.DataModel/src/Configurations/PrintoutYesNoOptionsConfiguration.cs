/*
 * A yes/no setting under a fixed key. It overrides only the key, so its default and choice list
 * come entirely from YesNoDictionaryConfiguration.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class PrintoutYesNoOptionsConfiguration : YesNoDictionaryConfiguration
    {
        public override ConfigurationName ConfigurationName => new ConfigurationName("PrintoutYesNoOptionsConfiguration");

        public PrintoutYesNoOptionsConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }
    }
}
