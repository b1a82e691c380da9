/*
 * A yes/no setting stored under a fixed key. Its choices and parsing come from
 * YesNoDictionaryConfiguration; only the key and a default of true are set here.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class OutOfScopeWorkConfiguration : YesNoDictionaryConfiguration
    {
        public override ConfigurationName ConfigurationName => new ConfigurationName("OutOfScopeWorkConfiguration");
        public override bool DefaultValue => true;

        public OutOfScopeWorkConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }
    }
}
