/*
 * Holds a password as a plain string setting, with ParseValue returning the text unchanged, an
 * empty default, and DefaultIfEmpty enabled in the constructor.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TrimblePasswordConfiguration : ConfigurationValueBase<string>
    {
        public TrimblePasswordConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TrimblePasswordConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // The value is returned exactly as given, including any surrounding spaces.
            return value;
        }
    }
}
