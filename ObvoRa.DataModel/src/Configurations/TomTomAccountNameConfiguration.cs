/*
 * Holds an account name as a plain string setting: ParseValue returns the text as is, the default
 * is an empty string, and DefaultIfEmpty is enabled.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TomTomAccountNameConfiguration : ConfigurationValueBase<string>
    {
        public TomTomAccountNameConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TomTomAccountNameConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // Surrounding whitespace is kept because the text is not trimmed.
            return value;
        }
    }
}
