/*
 * Boolean setting built on YesNoDictionaryConfiguration. It only names itself and sets the default
 * to false; value handling is inherited from the base class.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class IgnoreOneMinuteDrivingOnCrewDetectionConfiguration : YesNoDictionaryConfiguration
    {
        public IgnoreOneMinuteDrivingOnCrewDetectionConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override bool DefaultValue
        {
            get { return false; }
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("IgnoreOneMinuteDrivingOnCrewDetectionConfiguration"); }
        }
    }
}
