/*
 * Holds a login as a string setting through the unit-of-work configuration base, returning the
 * configuration text as is and defaulting to an empty string.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TrimbleLoginConfiguration : ConfigurationValueBase<string>
    {
        public TrimbleLoginConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TrimbleLoginConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // Whitespace around the login is kept, since no trimming is done.
            return value;
        }
    }
}
