/*
 * Holds a string setting on the administration configuration base, built with no arguments;
 * ParseValue returns the text untouched, and the default is empty.
 */
using ObvoRa.DataAccess.Administration;

namespace ObvoRa.DataModel.Configurations
{
    public class TachobankFtpConfiguration : AdministrationConfigurationValueBase<string>
    {
        public TachobankFtpConfiguration()
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TachobankFtpConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // The text is returned without trimming or format checks.
            return value;
        }
    }
}
