/*
 * Holds a customer identifier as a plain string setting: ParseValue returns the text unchanged,
 * the default is empty, and DefaultIfEmpty is enabled.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TrimbleCustomerIdConfiguration : ConfigurationValueBase<string>
    {
        public TrimbleCustomerIdConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TrimbleCustomerIdConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // The identifier is not trimmed or checked for format here.
            return value;
        }
    }
}
