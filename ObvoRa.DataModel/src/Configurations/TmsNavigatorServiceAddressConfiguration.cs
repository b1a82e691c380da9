/*
 * Holds a service address as a string setting on the parameterless administration configuration
 * base; the text is returned unchanged, and the default is empty.
 */
using ObvoRa.DataAccess.Administration;

namespace ObvoRa.DataModel.Configurations
{
    public class TmsNavigatorServiceAddressConfiguration : AdministrationConfigurationValueBase<string>
    {
        public TmsNavigatorServiceAddressConfiguration()
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TmsNavigatorServiceAddressConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // No trimming or address validation is done on the text.
            return value;
        }
    }
}
