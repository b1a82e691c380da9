/*
 * Holds a login name as a string setting on the parameterless administration configuration base,
 * returning the text unchanged and defaulting to empty.
 */
using ObvoRa.DataAccess.Administration;

namespace ObvoRa.DataModel.Configurations
{
    public class TachobankLoginConfiguration : AdministrationConfigurationValueBase<string>
    {
        public TachobankLoginConfiguration()
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TachobankLoginConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // Spaces around the login are kept because the text is returned exactly as given.
            return value;
        }
    }
}
