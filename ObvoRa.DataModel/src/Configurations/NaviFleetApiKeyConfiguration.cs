/*
 * Holds a key as an unparsed string setting: ParseValue returns whatever text it receives, and an
 * empty string is the default, with DefaultIfEmpty enabled.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class NaviFleetApiKeyConfiguration : ConfigurationValueBase<string>
    {
        public NaviFleetApiKeyConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("NaviFleetApiKeyConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // A key with stray whitespace comes back with that whitespace intact.
            return value;
        }
    }
}
