/*
 * Holds a login name as a plain string setting: ParseValue returns the text unchanged, the default
 * is empty, and DefaultIfEmpty is enabled in the constructor.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SipsiLoginConfiguration : ConfigurationValueBase<string>
    {
        public SipsiLoginConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SipsiLoginConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // The text is not trimmed, so spaces around the login stay part of it.
            return value;
        }
    }
}
