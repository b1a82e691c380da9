/*
 * A string setting that holds the trip number pattern. The stored text is used as is, and a
 * localized resource string is the default.
 */
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class TripNumberPatternConfiguration : ConfigurationValueBase<string>
    {
        public TripNumberPatternConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            // Enables the base class's DefaultIfEmpty flag for this setting.
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripNumberPatternConfiguration");

        public override string DefaultValue => Resources.TripNumberPatternNumber;

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
