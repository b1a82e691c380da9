/*
 * A yes/no setting under a fixed key with a default of true. Its choices and parsing come from
 * YesNoDictionaryConfiguration.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TripAddAccomodationOnlyForValidPolishNightRestConfiguration : YesNoDictionaryConfiguration
    {
        public TripAddAccomodationOnlyForValidPolishNightRestConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        public override bool DefaultValue => true;
        public override ConfigurationName ConfigurationName => new ConfigurationName("TripAddAccomodationOnlyForValidPolishNightRestConfiguration");
    }
}
