/*
 * Exposes a plain string setting: ParseValue returns the configuration text unchanged, and the
 * default is an empty string, with DefaultIfEmpty switched on in the constructor.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class GpsDrivingActivityConfiguration : ConfigurationValueBase<string>
    {
        public GpsDrivingActivityConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base (unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("GpsDrivingActivityConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // No trimming or validation happens here, so leading or trailing spaces are kept.
            return value;
        }
    }
}
