/*
 * Exposes a plain string setting whose ParseValue returns the configuration text untouched and
 * whose default is an empty string, with DefaultIfEmpty enabled at construction.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class GpsRestActivityConfiguration : ConfigurationValueBase<string>
    {
        public GpsRestActivityConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base (unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("GpsRestActivityConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // The text is neither trimmed nor checked, so whitespace passes through as is.
            return value;
        }
    }
}
