/*
 * A yes/no setting under a fixed key. Only the key is set here, so the default and choices come
 * from YesNoDictionaryConfiguration.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RequierDrivingBeforeCrewWorkConfiguration : YesNoDictionaryConfiguration
    {
        public override ConfigurationName ConfigurationName => new ConfigurationName("RequierDrivingBeforeCrewWorkConfiguration");

        public RequierDrivingBeforeCrewWorkConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }
    }
}
