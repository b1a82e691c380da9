/*
 * Boolean setting built on YesNoDictionaryConfiguration. It contributes only its name and a
 * default of true; all other handling is inherited.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class OutOfScopeOneMinuteToleranceConfiguration : YesNoDictionaryConfiguration
    {
        public OutOfScopeOneMinuteToleranceConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("OutOfScopeOneMinuteToleranceConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return true; }
        }
    }
}
