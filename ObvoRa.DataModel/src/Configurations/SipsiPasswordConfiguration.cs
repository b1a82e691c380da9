/*
 * Holds a password as a plain string setting whose ParseValue returns the configuration text
 * unchanged, with an empty default and DefaultIfEmpty enabled.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SipsiPasswordConfiguration : ConfigurationValueBase<string>
    {
        public SipsiPasswordConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SipsiPasswordConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // The text comes back exactly as given, with no trimming or transformation.
            return value;
        }
    }
}
