/*
 * Holds a certificate path as a string setting on AdministrationConfigurationValueBase, which
 * takes no unit of work factory; the text is returned unchanged, with an empty default.
 */
using ObvoRa.DataAccess.Administration;

namespace ObvoRa.DataModel.Configurations
{
    public class TachobankCertificatePathConfiguration : AdministrationConfigurationValueBase<string>
    {
        public TachobankCertificatePathConfiguration()
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TachobankCertificatePathConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // The path is not checked for existence or trimmed here.
            return value;
        }
    }
}
